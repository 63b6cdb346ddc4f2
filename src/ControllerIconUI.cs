/*
 * Shows the button prompt for one game input, as a Steam Input glyph, a text key cap or a
 * controller icon sprite. Redraw draws the prompt: it runs on enable, when the input system
 * changes, and after Assign pins a key. It first asks Steam Input for the action's origin glyph,
 * digital before analog, and falls back to the StaticInput binding for the current input system.
 * Each branch turns on the child visuals for its form and hides the rest, or hides all of them
 * when the input has no binding.
 */
using System;
using System.IO;
using System.Linq;
using Cat;
using UnityEngine;
using UnityEngine.UI;
using Steamworks;
using Debug = UnityEngine.Debug;

public class ControllerIconUI : GameUIElement, IControllerUI
{
    /// <summary>
    /// When an InputElement is set, its GameInput replaces the Input field, so a prompt attached to
    /// an interactable follows that element's input.
    /// </summary>
    private GameInput InputToUse
    {
        get
        {
            GameInput gameInput = this.Input;
            if (this.InputElement != null)
            {
                gameInput = this.InputElement.GameInput;
            }
            return gameInput;
        }
    }

    public override void Awake()
    {
        StaticInput.RegisterUI(this);
        base.Awake();
    }

    public void OnChangeInputSystem()
    {
        // A key pinned through Assign stays as it is when the input system changes; otherwise the
        // prompt is redrawn for the new system.
        if (this.forceShowKey)
        {
            return;
        }
        this.Redraw(false);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        this.Redraw(false);
    }

    public void Redraw(bool hideIfNone = false)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so a call
        // that arrives after destruction does nothing.
        if (this == null)
        {
            return;
        }

        // The bindings are built lazily, on the first redraw that finds them missing.
        if (StaticInput.Bindings == null)
        {
            StaticInput.Initialise();
        }

        if (!this.ignoreScaling)
        {
            // Offsets the global UI scale: with CURRENT_UI_SCALE at 2 the local scale is 1, and at
            // 1 it is 2.
            base.transform.localScale = 2f * Vector3.one / UIUtils.CURRENT_UI_SCALE;
        }

        Sprite sprite = null;
        try
        {
            // Steam glyphs are tried only while the controller input system is active and a Steam
            // controller is detected. The origins for the action in the chosen action set go into
            // the shared origins buffer, and only the first origin is drawn.
            if (StaticInput.CurrentInputSystem == InputSystem.Controller && StaticInput.DetectSteamControllerConnected())
            {
                InputDigitalActionHandle_t digitalHandle = StaticInput.GetDigitalActionHandle(this.InputToUse);
                if (digitalHandle.m_InputDigitalActionHandle > 0 && SteamInput.GetDigitalActionOrigins(StaticInput.Controller1InputHandle, StaticInput.GetActionSetHandle(this.ActionSetHandle), digitalHandle, origins) > 0)
                {

                    // The glyph file path from Steam is mapped to a Resources sprite path, so a
                    // bundled sprite is used when one exists.
                    string localGlyphPath = SteamInput.GetGlyphPNGForActionOrigin (origins [0], ESteamInputGlyphSize.k_ESteamInputGlyphSize_Small, 0);
                    string path = this.GlyphPathToSpritePath(localGlyphPath);
                    sprite = Resources.Load<Sprite>(path);

                    if (sprite != null && verbose)
                        Debug.LogError($"Input {this.InputToUse} for button {this.gameObject.name} Loaded sprite {sprite.name} from steam path {path}",this.gameObject);

                    if (sprite == null)
                    {
                        Debug.LogError($"LOCAL GLYPH PATH {localGlyphPath}",gameObject);
                        Debug.LogError($"SHOWING MISSING GLYPH {path}",gameObject);

                        //reload unloaded sprite using texture2d.
                        var fileData = File.ReadAllBytes(localGlyphPath);
                        Texture2D tex = new Texture2D(2, 2);
                        tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.

                        // The texture loaded by the previous redraw is destroyed.
                        if (glyphTexture != null) Destroy(glyphTexture);
                        // Keeping the texture in glyphTexture lets the next file load destroy it,
                        // so each prompt holds at most one loaded glyph texture.
                        glyphTexture = tex;
                        this.iconUIRaw.texture = tex;
                        this.keyBackUI.SetActive(false);
                        this.textUI.SetActive(false);
                        this.iconUI.SetActive(false);
                        this.iconUIRaw.SetActive(true);
                        // Returning here skips the binding fallback, the input-system switch and
                        // the hideIfNone check below.
                        return;
                    }
                }

                // Reached when the digital lookup found no handle or origin, or found a bundled
                // sprite. If the analog lookup succeeds, its result replaces that sprite.
                InputAnalogActionHandle_t analogHandle = StaticInput.GetAnalogActionHandle(this.InputToUse);
                if (analogHandle.m_InputAnalogActionHandle > 0 && SteamInput.GetAnalogActionOrigins(StaticInput.Controller1InputHandle, StaticInput.GetActionSetHandle(this.ActionSetHandle), analogHandle, origins) > 0)
                {

                    string localGlyphPath = SteamInput.GetGlyphPNGForActionOrigin (origins [0], ESteamInputGlyphSize.k_ESteamInputGlyphSize_Small, 0);
                    string path = this.GlyphPathToSpritePath(localGlyphPath);
                    sprite = Resources.Load<Sprite>(path);

                    if (sprite != null && verbose)
                        Debug.LogError("Loaded sprite " + sprite.name + " for button " + this.gameObject.name + " from steam path " + path,this.gameObject);

                    if (sprite == null)
                    {
                        Debug.LogError($"LOCAL GLYPH PATH {localGlyphPath}", gameObject);
                        Debug.LogError($"SHOWING MISSING GLYPH {path}", gameObject);

                        //reload unloaded sprite using texture2d.
                        var fileData = File.ReadAllBytes(localGlyphPath);
                        Texture2D tex = new Texture2D(2, 2);
                        tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.

                        // The texture loaded by the previous redraw is destroyed.
                        if (glyphTexture != null) Destroy(glyphTexture);
                        glyphTexture = tex;
                        this.iconUIRaw.texture = tex;
                        this.keyBackUI.SetActive(false);
                        this.textUI.SetActive(false);
                        this.iconUI.SetActive(false);

                        this.iconUIRaw.SetActive(true);
                        return;
                    }
                }
            }
        }
        catch (Exception e)
        {
            // An exception from the Steam calls or from the file read is logged, and drawing falls
            // back to the bindings.
            Cat.Debug.LogWarning($"[CAUGHT STEAMWORKS]: {e}");
        }

        // An input with no binding hides every visual, even with alwaysShow set.
        if (sprite == null && StaticInput.Bindings != null && !StaticInput.Bindings.ContainsKey(this.InputToUse))
        {
            this.keyBackUI.SetActive(false);
            this.textUI.SetActive(false);
            this.iconUI.SetActive(false);
            this.iconUIRaw.SetActive(false);
            return;
        }

        SharedKey key = SharedKey.None;
        if (sprite == null)
        {
            // A key pinned through Assign takes priority over the binding for the current input
            // system.
            key = (this.forceShowKey) ? this.Key : StaticInput.Bindings[this.InputToUse].GetKey(StaticInput.CurrentInputSystem);
        }

        // alwaysShow lets a None key continue to the icon branch instead of hiding the prompt.
        if (sprite == null && key == SharedKey.None && !this.alwaysShow)
        {
            this.keyBackUI.SetActive(false);
            this.textUI.SetActive(false);
            this.iconUI.SetActive(false);
            this.iconUIRaw.SetActive(false);
            return;
        }

        bool assigned = false;
        // Keys that come before HorizontalLeft in SharedKey are drawn as text on a key cap. The
        // label is the enum name, except that Alpha0 to Alpha6 show their digit, so Alpha3 reads
        // "3".
        if (sprite == null && key != SharedKey.None && key < SharedKey.HorizontalLeft)
        {
            this.textUI.Text = key.ToString();
            switch (key)
            {
                case SharedKey.Alpha0:
                    this.textUI.Text = "0";
                    break;
                case SharedKey.Alpha1:
                    this.textUI.Text = "1";
                    break;
                case SharedKey.Alpha2:
                    this.textUI.Text = "2";
                    break;
                case SharedKey.Alpha3:
                    this.textUI.Text = "3";
                    break;
                case SharedKey.Alpha4:
                    this.textUI.Text = "4";
                    break;
                case SharedKey.Alpha5:
                    this.textUI.Text = "5";
                    break;
                case SharedKey.Alpha6:
                    this.textUI.Text = "6";
                    break;
            }
            this.keyBackUI.SetActive(true);
            this.textUI.SetActive(true);
            this.iconUI.SetActive(false);
            this.iconUIRaw.SetActive(false);
            assigned = true;
        }
        else
        {
            if (sprite == null)
            {
                string sprite_name = StaticInput.KeyToIcon(key);
                assigned = true;

                if (sprite_name == "TODO")
                {
                    sprite_name = "None";
                }

                if (sprite_name == "None")
                {
                    assigned = false;
                }

                // The sprite for the current controller type is preferred, with the Default folder
                // as the fallback. A sprite already found through Steam skips this lookup.
                sprite = Resources.Load<Sprite>($"Icons/Input/{InputSystem.Controller}/{StaticInput.ControllerType}/btn_{sprite_name}");
                if (sprite == null)
                {
                    sprite = Resources.Load<Sprite>($"Icons/Input/{InputSystem.Controller}/Default/btn_{sprite_name}");

                }

                if (sprite == null)
                {
                    Debug.LogError($"Coult not find any sprite for {StaticInput.ControllerType}: {sprite_name}");
                }
            }

            if (DConfig.I.verboseInput && verbose)
                Debug.LogError("Assigned sprite " + sprite + " to " + this.gameObject.name,this.gameObject);
            this.iconUI.AssignSprite(sprite);
            this.keyBackUI.SetActive(false);
            this.textUI.SetActive(false);
            this.iconUI.SetActive(true);
            this.iconUIRaw.SetActive(false);
        }

        // The input system is applied last: under mouse and keyboard the icon and key cap are
        // hidden unless alwaysShow is set, leaving only the text, while under a controller the
        // whole object is switched back on.
        switch (StaticInput.CurrentInputSystem)
        {
            case InputSystem.Controller:
                this.gameObject.SetActiveFast(true);
                break;
            case InputSystem.MouseAndKeyboard:
                if (!this.alwaysShow)
                {
                    this.iconUI.SetActive(false);
                    this.keyBackUI.SetActive(false);
                }
                break;
        }

        // assigned stays false when the icon name was None and also when a bundled Steam sprite
        // was used, so hideIfNone hides the object in both cases.
        if (hideIfNone && !assigned)
        {
            this.gameObject.SetActiveFast(false);
        }
    }

    private string GlyphPathToSpritePath(string localGlyphPath)
    {
        // Takes the file name up to its first dot, so a path ending in xbox_button_a.png gives
        // "xbox_button_a". Names starting with xbox are looked up in the Default folder without
        // the xbox_ prefix, giving "Icons/Input/Controller/Default/button_a". Other names go under
        // the current controller type's folder.
        string glyphName = localGlyphPath.Split(Path.DirectorySeparatorChar).Last().Split('.').First();
        string controllerType = StaticInput.ControllerType.ToString();
        if (glyphName.StartsWith("xbox"))
        {
            controllerType = "Default";
            glyphName = glyphName.Replace("xbox_","");
        }
        return $"Icons/Input/{InputSystem.Controller}/{controllerType}/{glyphName}";
    }

    /// <summary>
    /// Pinning a key makes Redraw show this key instead of the bound one, and later input-system
    /// changes leave it alone.
    /// </summary>
    public void Assign(SharedKey k)
    {
        this.Key = k;
        this.forceShowKey = true;
        this.Redraw(false);
    }

    [Header("Input")]
    public GameInput Input;
    /// <summary>
    /// The action set used for the Steam origin queries.
    /// </summary>
    public StaticInput.ActionSetHandle ActionSetHandle = StaticInput.ActionSetHandle.MenuControls;
    public SharedKey Key;
    private bool forceShowKey;
    public bool alwaysShow;
    public bool ignoreScaling;
    public bool verbose;
    public InteractableUIElement InputElement; //dynamic input

    [Header("UI")]
    public Image iconUI;
    public Image keyBackUI;
    public TextUI textUI;
    public RawImage iconUIRaw;
    private Texture2D glyphTexture;

    /// <summary>
    /// Shared by every prompt as the output buffer for Steam origin queries; only entry 0 is read
    /// after a query.
    /// </summary>
    private static EInputActionOrigin[] origins = new EInputActionOrigin[8];
}
