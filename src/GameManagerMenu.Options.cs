/*
 * Draws the Graphics, Controls and Audio pages of the options menu with Unity's immediate-mode
 * GUILayout, redrawing each page on every GUI pass. Each page first calls
 * GobalTopButtonsNavigation, then lays its rows inside a scroll view and ends with GUI.DragWindow.
 * All three pages share the optionsListPosition scroll offset. Arrow buttons step the
 * selected-index fields on QualityManager, toggles write straight into static flags on
 * GameManager, and sliders go through SettingsIntSlider or SettingsFloatSlider. Every Begin call
 * must be paired with its End in the same order, or the layout fails.
 */
using UnityEngine;

public partial class GameManagerMenu : MonoBehaviour {
    /// <summary>
    /// Window callback for the graphics page; the id argument is ignored.
    /// </summary>
    private void GraphicsOptions(int id) {
        GobalTopButtonsNavigation();
        // BeginScrollView returns the updated offset, so it must be stored back into
        // optionsListPosition for scrolling to persist. Because the field is shared, switching
        // pages keeps the same offset.
        optionsListPosition = GUILayout.BeginScrollView(optionsListPosition, false, false, GUILayout.Height(globalScrollableAreaHeight));
        GUILayout.BeginVertical();
        GUILayout.Space(8f);
        GUILayout.BeginHorizontal();
        // Every quality row has the same shape: a "<" button that decrements a selected index, two
        // labels, and a ">" button that increments it. The "<" button is drawn before the value
        // label, so its change shows in the same pass. The ">" change only shows on the next pass.
        // No bounds are applied to the index in this method.
        if(GUILayout.Button("<", GUILayout.Width(40f), GUILayout.Height(globalButtonHeight))) {
            QualityManager.shaderQualitySelectedID--;
        }
        GUILayout.BeginVertical();
        GUILayout.Label("Shader Quality", GUILayout.Width(140f));
        // The displayed text is the entry of the QualityManager string array at the currently
        // selected index.
        GUILayout.Label(QualityManager.shaderQuality[QualityManager.shaderQualitySelectedID], GUILayout.Width(230f));
        GUILayout.EndVertical();
        if(GUILayout.Button(">", GUILayout.Width(40f), GUILayout.Height(globalButtonHeight))) {
            QualityManager.shaderQualitySelectedID++;
        }
        GUILayout.EndHorizontal();
        // The texture quality row is only drawn when the graphics device vendor string differs
        // from "Imagination Technologies".
        if(SystemInfo.graphicsDeviceVendor != "Imagination Technologies") {
            GUILayout.Space(10f);
            GUILayout.BeginHorizontal();
            if(GUILayout.Button("<", GUILayout.Width(40f), GUILayout.Height(globalButtonHeight))) {
                QualityManager.textureQualitySelectedID--;
            }
            GUILayout.BeginVertical();
            GUILayout.Label("Texture Quality", GUILayout.Width(130f));
            GUILayout.Label(QualityManager.textureQuality[QualityManager.textureQualitySelectedID], GUILayout.Width(130f));
            GUILayout.EndVertical();
            if(GUILayout.Button(">", GUILayout.Width(40f), GUILayout.Height(globalButtonHeight))) {
                QualityManager.textureQualitySelectedID++;
            }
            GUILayout.EndHorizontal();
        }
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        if(GUILayout.Button("<", GUILayout.Width(40f), GUILayout.Height(globalButtonHeight))) {
            QualityManager.shadowQualitySelectedID--;
        }
        GUILayout.BeginVertical();
        GUILayout.Label("Shadows:", GUILayout.Width(130f));
        GUILayout.Label(QualityManager.shadowQuality[QualityManager.shadowQualitySelectedID], GUILayout.Width(130f));
        GUILayout.EndVertical();
        if(GUILayout.Button(">", GUILayout.Width(40f), GUILayout.Height(globalButtonHeight))) {
            QualityManager.shadowQualitySelectedID++;
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        if(GUILayout.Button("<", GUILayout.Width(40f), GUILayout.Height(globalButtonHeight))) {
            QualityManager.frameRateSelectedID--;
        }
        GUILayout.BeginVertical();
        GUILayout.Label("Frame Rate", GUILayout.Width(130f));
        GUILayout.Label(QualityManager.frameRate[QualityManager.frameRateSelectedID], GUILayout.Width(130f));
        GUILayout.EndVertical();
        if(GUILayout.Button(">", GUILayout.Width(40f), GUILayout.Height(globalButtonHeight))) {
            QualityManager.frameRateSelectedID++;
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        if(GUILayout.Button("<", GUILayout.Width(40f), GUILayout.Height(globalButtonHeight))) {
            // Unlike the other rows, view distance is changed through QualityCameraDrawDistance
            // with a direction flag (true steps up, false steps down) rather than by editing the
            // index here.
            QualityCameraDrawDistance(false);
        }
        GUILayout.BeginVertical();
        GUILayout.Label("View Distance", GUILayout.Width(130f));
        GUILayout.Label(QualityManager.cameraDrawDistance[QualityManager.cameraDrawDistanceSelectedID], GUILayout.Width(130f));
        GUILayout.EndVertical();
        if(GUILayout.Button(">", GUILayout.Width(40f), GUILayout.Height(globalButtonHeight))) {
            QualityCameraDrawDistance(true);
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        if(GUILayout.Button("<", GUILayout.Width(40f), GUILayout.Height(globalButtonHeight))) {
            QualityManager.bloomQualitySelectedID--;
        }
        GUILayout.BeginVertical();
        GUILayout.Label("Bloom", GUILayout.Width(130f));
        GUILayout.Label(QualityManager.bloomQuality[QualityManager.bloomQualitySelectedID], GUILayout.Width(130f));
        GUILayout.EndVertical();
        if(GUILayout.Button(">", GUILayout.Width(40f), GUILayout.Height(globalButtonHeight))) {
            QualityManager.bloomQualitySelectedID++;
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        if(GUILayout.Button("<", GUILayout.Width(40f), GUILayout.Height(globalButtonHeight))) {
            QualityManager.glareQualitySelectedID--;
        }
        GUILayout.BeginVertical();
        GUILayout.Label("Glare", GUILayout.Width(130f));
        GUILayout.Label(QualityManager.glareQuality[QualityManager.glareQualitySelectedID], GUILayout.Width(130f));
        GUILayout.EndVertical();
        if(GUILayout.Button(">", GUILayout.Width(40f), GUILayout.Height(globalButtonHeight))) {
            QualityManager.glareQualitySelectedID++;
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        if(GUILayout.Button("<", GUILayout.Width(40f), GUILayout.Height(globalButtonHeight))) {
            QualityManager.antiAliasQualitySelectedID--;
        }
        GUILayout.BeginVertical();
        GUILayout.Label("Anti-Alias", GUILayout.Width(130f));
        GUILayout.Label(QualityManager.antiAliasQuality[QualityManager.antiAliasQualitySelectedID], GUILayout.Width(130f));
        GUILayout.EndVertical();
        if(GUILayout.Button(">", GUILayout.Width(40f), GUILayout.Height(globalButtonHeight))) {
            QualityManager.antiAliasQualitySelectedID++;
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(15f);
        GUILayout.BeginHorizontal();
        // The toggle's content switches between checkOn and checkOff to mirror the current value,
        // and its return value becomes the new GameManager flag.
        GameManager.allowEffectFog = GUILayout.Toggle(GameManager.allowEffectFog, (GameManager.allowEffectFog) ? checkOn : checkOff);
        GUILayout.BeginVertical();
        GUILayout.Label("Fog");
        GUILayout.EndVertical();
        GameManager.allowHealthIndicator = GUILayout.Toggle(GameManager.allowHealthIndicator, (GameManager.allowHealthIndicator) ? checkOn : checkOff);
        GUILayout.BeginVertical();
        GUILayout.Label("Injured Health");
        GUILayout.Label("Red Camera Fill");
        GUILayout.EndVertical();
        // The blood toggle is left out of the row for the AndroidOther, AndroidAmazon, AndroidNook
        // and AppleIOS build targets.
        if(GameManager._currentBuildTarget != GameManager.BuildTargetTypes.AndroidOther && 
			GameManager._currentBuildTarget != GameManager.BuildTargetTypes.AndroidAmazon && 
			GameManager._currentBuildTarget != GameManager.BuildTargetTypes.AndroidNook && 
			GameManager._currentBuildTarget != GameManager.BuildTargetTypes.AppleIOS) {
            GameManager.allowBloodEffects = GUILayout.Toggle(GameManager.allowBloodEffects, (GameManager.allowBloodEffects) ? checkOn : checkOff);
            GUILayout.BeginVertical();
            GUILayout.Label("Blood");
            GUILayout.EndVertical();
        }
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.Space(20f);
        GUILayout.EndScrollView();
        // Called last so the controls drawn above get mouse events first; the rest of the window
        // then acts as a drag handle.
        GUI.DragWindow();
    }
    /// <summary>
    /// Window callback for the controls page, with the same structure as the graphics page.
    /// </summary>
    private void Controls(int id) {
        GobalTopButtonsNavigation();
        optionsListPosition = GUILayout.BeginScrollView(optionsListPosition, false, false, GUILayout.Height(globalScrollableAreaHeight));
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GameManager.invertLook = GUILayout.Toggle(GameManager.invertLook, (GameManager.invertLook) ? checkOn : checkOff);
        GUILayout.BeginVertical();
        GUILayout.Label("Invert");
        GUILayout.Label("Look");
        GUILayout.EndVertical();
        GameManager.autoLeveling = GUILayout.Toggle(GameManager.autoLeveling, (GameManager.autoLeveling) ? checkOn : checkOff);
        GUILayout.BeginVertical();
        GUILayout.Label("Auto");
        GUILayout.Label("Leveling");
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        // The sliders return whole numbers in 5..20. The (int) casts on the current values drop
        // any fractional part before they are passed in.
        optionSensitivityMultiplier = SettingsIntSlider("Look Sensitivity", (int)optionSensitivityMultiplier, 5, 20, 210);
        optionZoomSensitivityMultiplier = SettingsIntSlider("Zoom Sensitivity", (int)optionZoomSensitivityMultiplier, 5, 20, 210);
        GUILayout.EndHorizontal();
        GUILayout.Space(5f);
        GUILayout.BeginHorizontal();
        // Each slider call wraps its label and slider in its own horizontal and vertical group.
        // This lets two sliders sit side by side inside an outer horizontal row.
        optionScaleMultiplier = SettingsIntSlider("Scale Menu", optionScaleMultiplier, 0, 15, 210);
        GUILayout.EndHorizontal();
        GUILayout.Space(5f);
        GUILayout.BeginHorizontal();
        guiScaleOffset = SettingsIntSlider("Scale Controls", (int)guiScaleOffset, 0, 20, 210);
        GUILayout.EndHorizontal();
        GUILayout.Space(5f);
        GUILayout.BeginHorizontal();
        // The three offset sliders cover 0..1000 within a 210-pixel track, so a single pixel of
        // drag moves the value by roughly five.
        guiYOffset = SettingsIntSlider("Vertical Controls Position", (int)guiYOffset, 0, 1000, 210);
        GUILayout.EndHorizontal();
        GUILayout.Space(5f);
        GUILayout.BeginHorizontal();
        guiXOffsetLeftSide = SettingsIntSlider("Left Controls Spacing", (int)guiXOffsetLeftSide, 0, 1000, 210);
        guiXOffsetRightSide = SettingsIntSlider("Right Controls Spacing", (int)guiXOffsetRightSide, 0, 1000, 210);
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.Space(20f);
        GUILayout.EndScrollView();
        GUI.DragWindow();
    }
    /// <summary>
    /// Window callback for the audio page. Besides drawing, it also brings music playback in line
    /// with the allowMusic flag on every pass.
    /// </summary>
    private void Audio(int id) {
        GobalTopButtonsNavigation();
        optionsListPosition = GUILayout.BeginScrollView(optionsListPosition, false, false, GUILayout.Height(globalScrollableAreaHeight));
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GameManager.allowMusic = GUILayout.Toggle(GameManager.allowMusic, (GameManager.allowMusic) ? checkOn : checkOff);
        GUILayout.BeginVertical();
        GUILayout.Label("Allow");
        GUILayout.Label("Music");
        GUILayout.EndVertical();
        // Turning music off while the sound manager is in play mode leaves play mode.
        if(!GameManager.allowMusic && GameSoundManager.isInPlayMode) {
            GameSoundManager.DisablePlayMode();
        }
        // Turning music on while nothing is playing starts the song named in the map profile for
        // GameManager.mapNameToDownload, at the current music volume. Since this check runs on
        // every pass, it also restarts music whenever play mode has ended while music is allowed.
        if(GameManager.allowMusic && !GameSoundManager.isInPlayMode) {
            GameSoundManager.PlaySound(MapManager.GetMapProfile(GameManager.mapNameToDownload, false).songName, GameManager.musicVolume);
        }
        // The voice chat toggle only appears after a voice room has been joined.
        if(GameManager.joinedVoiceRoom) {
            GameManager.allowVoiceChat = GUILayout.Toggle(GameManager.allowVoiceChat, (GameManager.allowVoiceChat) ? checkOn : checkOff);
            GUILayout.BeginVertical();
            GUILayout.Label("Allow");
            GUILayout.Label("Voice Chat");
            GUILayout.EndVertical();
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(5f);
        GUILayout.BeginHorizontal();
        // The volume sliders keep values within 0..1.
        GameManager.soundVolume = SettingsFloatSlider("Effects Volume", GameManager.soundVolume, 0f, 1f, 210);
        GameManager.musicVolume = SettingsFloatSlider("Music Volume", GameManager.musicVolume, 0f, 1f, 210);
        GUILayout.EndHorizontal();
        GUILayout.Space(5f);
        GUILayout.BeginHorizontal();
        GameManager.voiceVolume = SettingsFloatSlider("Voice Volume", GameManager.voiceVolume, 0f, 1f, 210);
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.Space(20f);
        GUILayout.EndScrollView();
        GUI.DragWindow();
    }
    /// <summary>
    /// Rect is a struct, so widening it here changes only this local copy, not the caller's
    /// rectangle.
    /// </summary>
    private void DrawSliderOverlay(Rect rect, float val) {
        // The bar width is the value scaled to 199 pixels and clamped. For example, 0.5 gives 99.5
        // pixels, while 1.3 or -0.2 give 199 and 0.
        rect.width = Mathf.Clamp(val * 199f, 0f, 199f);
        GUI.DrawTexture(rect, greenBar);
    }
    /// <summary>
    /// Draws steps + 1 tick marks, each 1 by 5 pixels, placed 2 pixels below y.
    /// </summary>
    private void DrawMarker(float y, int steps) {
        Rect position = new Rect(margin, y + 2f, 1f, 5f);
        for(int i = 0; i <= steps; i++) {
            // Ticks are spread evenly over 196 pixels, starting 5 pixels past margin. With steps =
            // 4 the offsets are 5, 54, 103, 152 and 201. If steps is 0, the division is 0/0, which
            // gives a NaN x.
            position.x = margin + 5f + (float)i / steps * 196f;
            GUI.DrawTexture(position, whiteMarker);
        }
    }
    /// <summary>
    /// Returns the slider value, which HorizontalSlider keeps between vmin and vmax. The value is
    /// drawn under its label in a column sliderSize pixels wide.
    /// </summary>
    private float SettingsFloatSlider(string name, float v, float vmin, float vmax, int sliderSize) {
        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();
        GUILayout.Label(name);
        v = GUILayout.HorizontalSlider(v, vmin, vmax, GUILayout.Width(sliderSize));
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
        return v;
    }
    /// <summary>
    /// Integer version of the settings slider, with the same label-over-slider layout.
    /// </summary>
    private int SettingsIntSlider(string name, int v, int vmin, int vmax, int sliderSize) {
        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();
        GUILayout.Label(name);
        // HorizontalSlider works in floats, and the cast truncates the result. A drag to 12.8
        // returns 12, and the top value vmax is only reached when the thumb sits fully at the end.
        v = (int)GUILayout.HorizontalSlider(v, vmin, vmax, GUILayout.Width(sliderSize));
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
        return v;
    }
}
