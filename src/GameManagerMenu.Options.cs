using UnityEngine;

public partial class GameManagerMenu : MonoBehaviour {
    /// <summary>
    /// Window function for the graphics options. It is redrawn every GUI event, and each Begin call
    /// must be matched by its End in the same order or the IMGUI layout throws.
    /// </summary>
    private void GraphicsOptions(int id) {
        this.GobalTopButtonsNavigation();
        // Each options window shares optionsListPosition, so switching screens keeps the previous
        // scroll offset.
        this.optionsListPosition = GUILayout.BeginScrollView(this.optionsListPosition, false, false, new GUILayoutOption[]{GUILayout.Height((float)this.globalScrollableAreaHeight)});
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.Space(8f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        if(GUILayout.Button("<", new GUILayoutOption[]{GUILayout.Width(40f), GUILayout.Height((float)this.globalButtonHeight)})) {
            // The < and > buttons change the selected ID without any bounds check here. The label
            // below then indexes shaderQuality with that ID, so the ID must stay within that
            // array.
            QualityManager.shaderQualitySelectedID--;
        }
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.Label("Shader Quality", new GUILayoutOption[]{GUILayout.Width(140f)});
        GUILayout.Label(QualityManager.shaderQuality[QualityManager.shaderQualitySelectedID], new GUILayoutOption[]{GUILayout.Width(230f)});
        GUILayout.EndVertical();
        if(GUILayout.Button(">", new GUILayoutOption[]{GUILayout.Width(40f), GUILayout.Height((float)this.globalButtonHeight)})) {
            QualityManager.shaderQualitySelectedID++;
        }
        GUILayout.EndHorizontal();
        // The texture quality row is hidden when the GPU vendor string equals this name. In that
        // case textureQualitySelectedID cannot be changed from this screen.
        if(SystemInfo.graphicsDeviceVendor != "Imagination Technologies") {
            GUILayout.Space(10f);
            GUILayout.BeginHorizontal(new GUILayoutOption[0]);
            if(GUILayout.Button("<", new GUILayoutOption[]{GUILayout.Width(40f), GUILayout.Height((float)this.globalButtonHeight)})) {
                QualityManager.textureQualitySelectedID--;
            }
            GUILayout.BeginVertical(new GUILayoutOption[0]);
            GUILayout.Label("Texture Quality", new GUILayoutOption[]{GUILayout.Width(130f)});
            GUILayout.Label(QualityManager.textureQuality[QualityManager.textureQualitySelectedID], new GUILayoutOption[]{GUILayout.Width(130f)});
            GUILayout.EndVertical();
            if(GUILayout.Button(">", new GUILayoutOption[]{GUILayout.Width(40f), GUILayout.Height((float)this.globalButtonHeight)})) {
                QualityManager.textureQualitySelectedID++;
            }
            GUILayout.EndHorizontal();
        }
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        if(GUILayout.Button("<", new GUILayoutOption[]{GUILayout.Width(40f), GUILayout.Height((float)this.globalButtonHeight)})) {
            QualityManager.shadowQualitySelectedID--;
        }
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.Label("Shadows:", new GUILayoutOption[]{GUILayout.Width(130f)});
        GUILayout.Label(QualityManager.shadowQuality[QualityManager.shadowQualitySelectedID], new GUILayoutOption[]{GUILayout.Width(130f)});
        GUILayout.EndVertical();
        if(GUILayout.Button(">", new GUILayoutOption[]{GUILayout.Width(40f), GUILayout.Height((float)this.globalButtonHeight)})) {
            QualityManager.shadowQualitySelectedID++;
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        if(GUILayout.Button("<", new GUILayoutOption[]{GUILayout.Width(40f), GUILayout.Height((float)this.globalButtonHeight)})) {
            QualityManager.frameRateSelectedID--;
        }
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.Label("Frame Rate", new GUILayoutOption[]{GUILayout.Width(130f)});
        GUILayout.Label(QualityManager.frameRate[QualityManager.frameRateSelectedID], new GUILayoutOption[]{GUILayout.Width(130f)});
        GUILayout.EndVertical();
        if(GUILayout.Button(">", new GUILayoutOption[]{GUILayout.Width(40f), GUILayout.Height((float)this.globalButtonHeight)})) {
            QualityManager.frameRateSelectedID++;
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        if(GUILayout.Button("<", new GUILayoutOption[]{GUILayout.Width(40f), GUILayout.Height((float)this.globalButtonHeight)})) {
            // View distance goes through a helper rather than changing the ID directly. The label
            // below still indexes cameraDrawDistance with cameraDrawDistanceSelectedID.
            this.QualityCameraDrawDistance(false);
        }
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.Label("View Distance", new GUILayoutOption[]{GUILayout.Width(130f)});
        GUILayout.Label(QualityManager.cameraDrawDistance[QualityManager.cameraDrawDistanceSelectedID], new GUILayoutOption[]{GUILayout.Width(130f)});
        GUILayout.EndVertical();
        if(GUILayout.Button(">", new GUILayoutOption[]{GUILayout.Width(40f), GUILayout.Height((float)this.globalButtonHeight)})) {
            this.QualityCameraDrawDistance(true);
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        if(GUILayout.Button("<", new GUILayoutOption[]{GUILayout.Width(40f), GUILayout.Height((float)this.globalButtonHeight)})) {
            QualityManager.bloomQualitySelectedID--;
        }
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.Label("Bloom", new GUILayoutOption[]{GUILayout.Width(130f)});
        GUILayout.Label(QualityManager.bloomQuality[QualityManager.bloomQualitySelectedID], new GUILayoutOption[]{GUILayout.Width(130f)});
        GUILayout.EndVertical();
        if(GUILayout.Button(">", new GUILayoutOption[]{GUILayout.Width(40f), GUILayout.Height((float)this.globalButtonHeight)})) {
            QualityManager.bloomQualitySelectedID++;
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        if(GUILayout.Button("<", new GUILayoutOption[]{GUILayout.Width(40f), GUILayout.Height((float)this.globalButtonHeight)})) {
            QualityManager.glareQualitySelectedID--;
        }
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.Label("Glare", new GUILayoutOption[]{GUILayout.Width(130f)});
        GUILayout.Label(QualityManager.glareQuality[QualityManager.glareQualitySelectedID], new GUILayoutOption[]{GUILayout.Width(130f)});
        GUILayout.EndVertical();
        if(GUILayout.Button(">", new GUILayoutOption[]{GUILayout.Width(40f), GUILayout.Height((float)this.globalButtonHeight)})) {
            QualityManager.glareQualitySelectedID++;
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        if(GUILayout.Button("<", new GUILayoutOption[]{GUILayout.Width(40f), GUILayout.Height((float)this.globalButtonHeight)})) {
            QualityManager.antiAliasQualitySelectedID--;
        }
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.Label("Anti-Alias", new GUILayoutOption[]{GUILayout.Width(130f)});
        GUILayout.Label(QualityManager.antiAliasQuality[QualityManager.antiAliasQualitySelectedID], new GUILayoutOption[]{GUILayout.Width(130f)});
        GUILayout.EndVertical();
        if(GUILayout.Button(">", new GUILayoutOption[]{GUILayout.Width(40f), GUILayout.Height((float)this.globalButtonHeight)})) {
            QualityManager.antiAliasQualitySelectedID++;
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(15f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GameManager.allowEffectFog = 
			GUILayout.Toggle(GameManager.allowEffectFog, (Texture)((!GameManager.allowEffectFog)? this.checkOff : this.checkOn), new GUILayoutOption[0]);
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.Label("Fog", new GUILayoutOption[0]);
        GUILayout.EndVertical();
        GameManager.allowHealthIndicator = 
			GUILayout.Toggle(GameManager.allowHealthIndicator, (Texture)((!GameManager.allowHealthIndicator)? this.checkOff : this.checkOn), new GUILayoutOption[0]);
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.Label("Injured Health", new GUILayoutOption[0]);
        GUILayout.Label("Red Camera Fill", new GUILayoutOption[0]);
        GUILayout.EndVertical();
        // The blood toggle is left out for the listed Android stores and iOS builds, so on those
        // targets allowBloodEffects keeps its existing value.
        if(GameManager._currentBuildTarget != GameManager.BuildTargetTypes.AndroidOther && 
			GameManager._currentBuildTarget != GameManager.BuildTargetTypes.AndroidAmazon && 
			GameManager._currentBuildTarget != GameManager.BuildTargetTypes.AndroidNook && 
			GameManager._currentBuildTarget != GameManager.BuildTargetTypes.AppleIOS) {
            GameManager.allowBloodEffects = 
				GUILayout.Toggle(GameManager.allowBloodEffects, (Texture)((!GameManager.allowBloodEffects)? this.checkOff : this.checkOn), new GUILayoutOption[0]);
            GUILayout.BeginVertical(new GUILayoutOption[0]);
            GUILayout.Label("Blood", new GUILayoutOption[0]);
            GUILayout.EndVertical();
        }
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.Space(20f);
        GUILayout.EndScrollView();
        // DragWindow is called last so the controls above get the mouse events first. Dragging
        // then happens only on areas they do not use.
        GUI.DragWindow();
    }
    /// <summary>
    /// Window function for the controls options, laid out like the graphics screen: top navigation,
    /// then a scroll view of fixed height.
    /// </summary>
    private void Controls(int id) {
        this.GobalTopButtonsNavigation();
        this.optionsListPosition = GUILayout.BeginScrollView(this.optionsListPosition, false, false, new GUILayoutOption[]{GUILayout.Height((float)this.globalScrollableAreaHeight)});
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GameManager.invertLook = 
			GUILayout.Toggle(GameManager.invertLook, (Texture)((!GameManager.invertLook)? this.checkOff : this.checkOn), new GUILayoutOption[0]);
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.Label("Invert", new GUILayoutOption[0]);
        GUILayout.Label("Look", new GUILayoutOption[0]);
        GUILayout.EndVertical();
        GameManager.autoLeveling = 
			GUILayout.Toggle(GameManager.autoLeveling, (Texture)((!GameManager.autoLeveling)? this.checkOff : this.checkOn), new GUILayoutOption[0]);
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.Label("Auto", new GUILayoutOption[0]);
        GUILayout.Label("Leveling", new GUILayoutOption[0]);
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        // Sensitivity is shown through the int slider, so any fractional part of the stored
        // multiplier is dropped whenever this screen draws. Its stored value is then limited to
        // the 5..20 range.
        GameManagerMenu.optionSensitivityMultiplier = this.SettingsIntSlider("Look Sensitivity", (int)GameManagerMenu.optionSensitivityMultiplier, 5, 20, 210);
        GameManagerMenu.optionZoomSensitivityMultiplier = this.SettingsIntSlider("Zoom Sensitivity", (int)GameManagerMenu.optionZoomSensitivityMultiplier, 5, 20, 210);
        GUILayout.EndHorizontal();
        GUILayout.Space(5f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        this.optionScaleMultiplier = this.SettingsIntSlider("Scale Menu", this.optionScaleMultiplier, 0, 15, 210);
        GUILayout.EndHorizontal();
        GUILayout.Space(5f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        // These offsets are cast to int for the slider and written back, so they hold whole
        // numbers within the slider bounds after this screen has been drawn.
        GameManagerMenu.guiScaleOffset = this.SettingsIntSlider("Scale Controls", (int)GameManagerMenu.guiScaleOffset, 0, 20, 210);
        GUILayout.EndHorizontal();
        GUILayout.Space(5f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GameManagerMenu.guiYOffset = this.SettingsIntSlider("Vertical Controls Position", (int)GameManagerMenu.guiYOffset, 0, 1000, 210);
        GUILayout.EndHorizontal();
        GUILayout.Space(5f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GameManagerMenu.guiXOffsetLeftSide = this.SettingsIntSlider("Left Controls Spacing", (int)GameManagerMenu.guiXOffsetLeftSide, 0, 1000, 210);
        GameManagerMenu.guiXOffsetRightSide = this.SettingsIntSlider("Right Controls Spacing", (int)GameManagerMenu.guiXOffsetRightSide, 0, 1000, 210);
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.Space(20f);
        GUILayout.EndScrollView();
        GUI.DragWindow();
    }
    /// <summary>
    /// Window function for the audio options, covering the music and voice toggles and the volume
    /// sliders.
    /// </summary>
    private void Audio(int id) {
        this.GobalTopButtonsNavigation();
        this.optionsListPosition = GUILayout.BeginScrollView(this.optionsListPosition, false, false, new GUILayoutOption[]{GUILayout.Height((float)this.globalScrollableAreaHeight)});
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GameManager.allowMusic = 
			GUILayout.Toggle(GameManager.allowMusic, (Texture)((!GameManager.allowMusic)? this.checkOff : this.checkOn), new GUILayoutOption[0]);
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.Label("Allow", new GUILayoutOption[0]);
        GUILayout.Label("Music", new GUILayoutOption[0]);
        GUILayout.EndVertical();
        // These two checks run every time the window is drawn, not only when the toggle changes.
        // Music playback is therefore kept in step with allowMusic as long as this screen is open.
        if(!GameManager.allowMusic && GameSoundManager.isInPlayMode) {
            GameSoundManager.DisablePlayMode();
        }
        if(GameManager.allowMusic && !GameSoundManager.isInPlayMode) {
            // This looks up the song through the map profile for GameManager.mapNameToDownload, so
            // it needs that map name to resolve to a profile whenever music is on and not playing.
            GameSoundManager.PlaySound(MapManager.GetMapProfile(GameManager.mapNameToDownload, false).songName, GameManager.musicVolume);
        }
        // The voice chat toggle exists only while in a voice room. Outside one, allowVoiceChat
        // keeps whatever value it had and cannot be changed here.
        if(GameManager.joinedVoiceRoom) {
            GameManager.allowVoiceChat = 
				GUILayout.Toggle(GameManager.allowVoiceChat, (Texture)((!GameManager.allowVoiceChat)? this.checkOff : this.checkOn), new GUILayoutOption[0]);
            GUILayout.BeginVertical(new GUILayoutOption[0]);
            GUILayout.Label("Allow", new GUILayoutOption[0]);
            GUILayout.Label("Voice Chat", new GUILayoutOption[0]);
            GUILayout.EndVertical();
        }
        GUILayout.EndHorizontal();
        GUILayout.Space(5f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        // Volumes are kept as 0..1 fractions by these sliders.
        GameManager.soundVolume = this.SettingsFloatSlider("Effects Volume", GameManager.soundVolume, 0f, 1f, 210);
        GameManager.musicVolume = this.SettingsFloatSlider("Music Volume", GameManager.musicVolume, 0f, 1f, 210);
        GUILayout.EndHorizontal();
        GUILayout.Space(5f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GameManager.voiceVolume = this.SettingsFloatSlider("Voice Volume", GameManager.voiceVolume, 0f, 1f, 210);
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.Space(20f);
        GUILayout.EndScrollView();
        GUI.DragWindow();
    }
    private void DrawSliderOverlay(Rect rect, float val) {
        // The bar is 199 px at full scale, so val is read as a 0..1 fraction; for example, 0.5
        // gives about 99.5 px. Values outside that range are clamped, so the bar never draws wider
        // than the track or with a negative width.
        rect.width = Mathf.Clamp(val * 199f, 0f, 199f);
        GUI.DrawTexture(rect, this.greenBar);
    }
    private void DrawMarker(float y, int steps) {
        Rect position = new Rect(this.margin, y + 2f, 1f, 5f);
        float num = (float)steps;
        for(int i = 0; i <= steps; i++) {
            float num2 = (float)i;
            num2 /= num;
            // Ticks start 5 px inside the margin and span 196 px. With steps = 4, the ticks sit at
            // offsets 5, 54, 103, 152 and 201 from the margin. The loop runs to steps inclusive,
            // so both ends get a tick. With steps = 0, the division is 0/0, which gives NaN, so
            // the single tick's x is not a number.
            position.x = this.margin + 5f + num2 * 196f;
            GUI.DrawTexture(position, this.whiteMarker);
        }
    }
    /// <summary>
    /// The label is stacked above a slider of fixed width. The value the slider returns is passed
    /// back for the caller to store, because IMGUI keeps no state between frames.
    /// </summary>
    private float SettingsFloatSlider(string name, float v, float vmin, float vmax, int sliderSize) {
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.Label(name, new GUILayoutOption[0]);
        v = GUILayout.HorizontalSlider(v, vmin, vmax, new GUILayoutOption[]{GUILayout.Width((float)sliderSize)});
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
        return v;
    }
    private int SettingsIntSlider(string name, int v, int vmin, int vmax, int sliderSize) {
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        GUILayout.Label(name, new GUILayoutOption[0]);
        // Truncating the float slider value to int rounds toward zero. The top value is reached
        // only when the handle sits exactly at vmax, so with 5..20 most of the last step's travel
        // still reads 19.
        v = (int)GUILayout.HorizontalSlider((float)v, (float)vmin, (float)vmax, new GUILayoutOption[]{GUILayout.Width((float)sliderSize)});
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
        return v;
    }
}
