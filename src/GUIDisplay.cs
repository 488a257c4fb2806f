/*
 * Writes the user's balances, name, XP and level into GameManager's static fields through private
 * setters. While guiVisible is set by ShowGUI or HideGUI, it applies a GUISkin in OnGUI.
 */
using UnityEngine;

public class GUIDisplay : MonoBehaviour
{

  private GameObject dbStoreController;

  public GameObject playerIOSettings;

  private bool guiVisible;

  public GUISkin skin;

  private void Start()
  {
  }

  private void ShowGUI()
  {
    guiVisible=true;
  }

  private void HideGUI()
  {
    guiVisible=false;
  }

  private void SetVirtualBalance(float newVirtualBalance)
  {
    // The cast truncates toward zero: 12.9 becomes 12 and -0.5 becomes 0. The same holds for the
    // premium balance.
    GameManager.userVirtualBalance=(int)newVirtualBalance;
  }

  private void SetPremiumBalance(float newPremiumBalance)
  {
    GameManager.userPremiumBalance=(int)newPremiumBalance;
  }

  private void SetUsername(string newUsername)
  {
    GameManager.username=newUsername;
  }
  private void SetXP(int newXP)
  {
    GameManager.yourXP=newXP;
  }
  private void SetLevel(int newLevel)
  {
    GameManager.yourLevel=newLevel;
  }

  // Update is called once per frame
  private void Update()
  {

  }

  private void OnGUI()
  {
    if(guiVisible)
    {
      // Only assigns the skin; this OnGUI draws no controls itself.
      GUI.skin=skin;
    }
  }

}
