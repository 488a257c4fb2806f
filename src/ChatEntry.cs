/*
 * Plain data holder for one chat line: its kill or death category, its text and the mine flag.
 */
using UnityEngine;

public class ChatEntry
{
    public enum EntryTypes
    {
        None = 0,
        MyKill = 1,
        MyDeath = 2,
        AllyKill = 3,
        EnemyKill = 4,
    }

    public EntryTypes entryType=EntryTypes.None;
    public string text=string.Empty;
    public bool mine = true;
}
