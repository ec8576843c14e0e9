/*
 * Builds recoloured copies of character sprites, rune sprites, energy bars and thunder textures at
 * runtime, using per-character colour choices kept in saved preferences. Each of the nine
 * characters has three layer entries in the configs array, and a rune slot and a hack slot read
 * their colour from one of those layers; GetConfig turns a character, slot and chosen colour into
 * one of 18 ColorConfig schemas. The shared recolour step converts a pixel to HSV, shifts hue and
 * value, scales saturation around luma, returns to RGB and multiplies by a tint. AwakeRoutine sets
 * the static instance, applies the seasonal palette once and allocates the output arrays that
 * MakeIt, MakeRune, DoBar and DoThunder fill. The cached array records the choices each output was
 * built with, so MakeRune can skip runes whose colour has not changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Texturizer : MonoBehaviour
{
    /// <summary>
    /// Source sprites for the character animations; PatchIt treats entry n as belonging to
    /// character n / 4, so each character owns four consecutive entries, and SetWrath swaps the
    /// first four.
    /// </summary>
    public Sprite[] originals;
    /// <summary>
    /// Recoloured output sprites, one per entry of originals, written by MakeIt and allocated in
    /// AwakeRoutine.
    /// </summary>
    public Sprite[] chibis;
    public Sprite[] original_runes;
    public Sprite[] runes;
    /// <summary>
    /// Textures behind the chibis sprites; MakeIt destroys the texture at an index before storing
    /// its replacement, so rebuilt textures do not pile up.
    /// </summary>
    public Texture2D[] used;
    /// <summary>
    /// Textures behind the runes sprites, released by MakeRune the same way.
    /// </summary>
    public Texture2D[] usedRunes;
    public Color[] rColors2;
    public Color[] rColors3;

    /// <summary>
    /// Assigned in AwakeRoutine before CheckNavity, which writes wrath mode through it.
    /// </summary>
    public static Texturizer instance = null;
    private float auto = 0.25f;

    private float vSliderValue2 = 0.5f;
    private float color1 = 1;
    private float color2 = 1;
    private float color3 = 1;

    /// <summary>
    /// Source sprite that DoBar recolours for the bar indices that have no ready-made sprite.
    /// </summary>
    public Sprite energy_bar;
    /// <summary>
    /// Source for DoThunder, read as a whole texture rather than a sprite rect.
    /// </summary>
    public Texture2D thunder;
    public Sprite[] bars;
    public Texture2D[] thunders;
    bool toggle = true;
    bool homeS = true;

    /// <summary>
    /// Two variants of character 0's four source sprites; SetWrath copies one set into originals.
    /// </summary>
    public Sprite[] wrathFire;
    public Sprite[] wrathNoFire;

    /// <summary>
    /// Loading fraction set by AwakeRoutine, rising in ninths from 1/9 to 1 as each DoMain step
    /// finishes.
    /// </summary>
    public static float loadProgress;
    private bool cachedWrathMode;
    private bool pending;
    private bool editor;
    private int toolbarInt;
    private int colorPos;
    private float vSliderValue1;
    private float vSliderValue3;
    /// <summary>
    /// Layer schemas, laid out as character * 54 + layer * 18 + colour; see GetConfig.
    /// </summary>
    public static List<ColorConfig> schemas;
    /// <summary>
    /// Rune schemas, laid out as character * 18 + colour.
    /// </summary>
    public static List<ColorConfig> runeSchemas;
    /// <summary>
    /// Hack schemas, with the same character * 18 + colour layout as the rune list.
    /// </summary>
    public static List<ColorConfig> hackSchemas;

    /// <summary>
    /// Backed by the saved "wrathFire" boolean, which is looked up on first access and then reused,
    /// so a set is seen by every later get.
    /// </summary>
    public bool wrathMode
    {
        get
        {
            if (m_wrathMode == null)
            {
                m_wrathMode = SaveCentral.GetPref("wrathFire") as PrefBool;
            }

            return m_wrathMode.content;
        }
        set
        {
            if (m_wrathMode == null)
            {
                m_wrathMode = SaveCentral.GetPref("wrathFire") as PrefBool;
            }

            m_wrathMode.SetValue(value);
        }
    }

    /// <summary>
    /// Last-built choices, four per character: c * 4 to c * 4 + 2 hold the three layer colours and
    /// c * 4 + 3 holds the rune colour. Example: character 2 uses entries 8 to 11.
    /// </summary>
    public int[] cached;

    private PrefBool m_wrathMode;
    public SpriteRenderer[] chibis_runa;
    public SpriteRenderer[] renderers_runas;

    /// <summary>
    /// The order is required: colours are initialised and instance is assigned before CheckNavity
    /// writes through instance.wrathMode. The output arrays are then sized from their sources (18
    /// for bars and thunders), and one DoMain step runs per character, spread over frames.
    /// </summary>
    public IEnumerator AwakeRoutine()
    {
        InitializeColors();

        instance = this;
        LoadColors();
        CheckNavity();

        // 36 = 9 characters times 4 slots; -1 marks a slot as never built.
        cached = new int[36];
        for (int i = 0; i < cached.Length; i++)
            cached[i] = -1;

        chibis = new Sprite[originals.Length];
        used = new Texture2D[originals.Length];
        usedRunes = new Texture2D[original_runes.Length];
        runes = new Sprite[original_runes.Length];
        bars = new Sprite[18];
        thunders = new Texture2D[18];
        for (int j = 0; j < 9; j++)
        {
            DoMain(j);
            // Example: after j = 2 the value is 3/9, about 0.33. Yielding then hands control back
            // until the next frame.
            loadProgress = (1f * ((j + 1) / 9f));
            yield return 0;
        }

        yield return null;
    }

    /// <summary>
    /// Applies the seasonal palette only on a run where Stats.IsNavidad() is true and the previous
    /// run, as recorded in lastNavidad, was not. Later runs in the same period keep the player's
    /// own choices. The change switches wrath mode off, writes IColorsNavidad entry by entry into
    /// configs and saves.
    /// </summary>
    void CheckNavity()
    {
        bool last = SaveCentral.GetBool("lastNavidad");
        if (!last && Stats.IsNavidad())
        {
            instance.wrathMode = false;
            for (int j = 0; j < configs.prefs.Length; j++)
            {
                configs.prefs[j].SetValue(IColorsNavidad()[j]);
            }
            Stats.navidadColores = true;
            SaveColors();
        }
        // Stored on every run, so leaving the period re-arms the switch for the next one.
        SaveCentral.SetBool("lastNavidad", Stats.IsNavidad());
    }
    void LoadColors()
    {
    }

    public void SaveColors()
    {
        configs.Save();
    }

    /// <summary>
    /// The entry is character * 3 + layer; for example, character 4, layer 2 is entry 14. The
    /// preference is saved at once.
    /// </summary>
    public void SetConfig(int _character, int _layer, int _color)
    {
        configs.prefs[(_character * 3) + _layer].SetValue(_color);
        SaveColors();

    }

    /// <summary>
    /// Saved int array, fetched on first use, holding one colour index per character layer at
    /// character * 3 + layer.
    /// </summary>
    public PrefIntArray configs
    {
        get
        {
            if (m_configs == null)
            {
                m_configs = SaveCentral.GetPref("colob_") as PrefIntArray;
            }

            return m_configs;
        }

    }

    private PrefIntArray m_configs;


    /// <summary>
    /// Default colour index for each of the 27 layer entries, in character * 3 + layer order. A new
    /// array is built on every call, so a caller's edits do not reach later calls.
    /// </summary>
    public static int[] IColors()
    {
        return new int[27] { 3, 3, 2, 1, 13, 3, 11, 16, 12, 8, 8, 4, 13, 9, 0, 6, 6, 5, 4, 2, 3, 14, 3, 3, 0, 0, 0 };
    }
    public static int[] IColorsNavidad()
    {
        return new int[27] { 3, 11, 3, 11, 3, 3, 3, 11, 0, 3, 11, 3, 11, 11, 3, 0, 11, 3, 11, 11, 3, 3, 11, 11, 0, 0, 0 };
    }
    /// <summary>
    /// The layer whose colour drives each character's hack schema; every character uses layer 2.
    /// </summary>
    public int[] HackLayer()
    {
        return new int[9] { 2, 2, 2, 2, 2, 2, 2, 2, 2 };
    }
    /// <summary>
    /// With either argument negative, every entry is reset to IColors; otherwise only entry
    /// character * 3 + layer is reset. Nothing is saved here, so persisting the reset needs
    /// SaveColors.
    /// </summary>
    public void InitialColors(int _character = -1, int _layer = -1)
    {
        int[] colors = IColors();
        if (_character < 0 || _layer < 0)
        {
            for (int i = 0; i < configs.prefs.Length; i++)
            {
                configs.prefs[i].SetValue(colors[i]);
            }
        }
        else
        {
            configs.prefs[(_character * 3) + _layer].SetValue(colors[(_character * 3) + _layer]);
        }
    }
    /// <summary>
    /// True when the character's three layer colours equal those stored by CacheAnim. Character 0
    /// must also match the cached wrath mode, because SetWrath swaps that character's source
    /// sprites.
    /// </summary>
    bool IsCachedAnim(int _index)
    {
        bool a = true;
        if (_index == 0)
            a = a && cachedWrathMode == wrathMode;

        a = a && (configs.prefs[_index * 3].content == cached[_index * 4]);
        a = a && (configs.prefs[_index * 3 + 1].content == cached[_index * 4 + 1]);
        a = a && (configs.prefs[_index * 3 + 2].content == cached[_index * 4 + 2]);

        return a;
    }
    /// <summary>
    /// Compares only the layer chosen by GetRuneLayer against slot 3 of the character's cache
    /// block.
    /// </summary>
    bool IsCachedRune(int _index)
    {
        bool a = false;
        a = (configs.prefs[_index * 3 + GetRuneLayer(_index)].content == cached[_index * 4 + 3]);
        return a;
    }
    void CacheAnim(int _index)
    {
        cached[_index * 4] = configs.prefs[_index * 3].content;
        cached[_index * 4 + 1] = configs.prefs[_index * 3 + 1].content;
        cached[_index * 4 + 2] = configs.prefs[_index * 3 + 2].content;
        if (_index == 0)
            cachedWrathMode = wrathMode;
    }
    void CacheRune(int _index)
    {
        cached[_index * 4 + 3] = configs.prefs[_index * 3 + GetRuneLayer(_index)].content;
    }
    /// <summary>
    /// Slot 3 takes its colour from the rune layer and slot 4 from the hack layer, while slots 0 to
    /// 2 use their own layer. Example: character 4, slot 3 reads entry 4 * 3 + 1 = 13, because rune
    /// 4 uses layer 1.
    /// </summary>
    ColorConfig GetConfig(int _index, int _index2)
    {
        if (_index2 == 3)
        {
            return GetConfig(_index, _index2, configs.prefs[_index * 3 + GetRuneLayer(_index)].content);
        }
        else if (_index2 == 4)
        {
            return GetConfig(_index, _index2, configs.prefs[_index * 3 + HackLayer()[_index]].content);
        }
        return GetConfig(_index, _index2, configs.prefs[_index * 3 + _index2].content);
    }
    /// <summary>
    /// Example for a layer slot: character 2, layer 1, colour 5 gives schemas[108 + 18 + 5], which
    /// is schemas[131]. The rune and hack lists use the shorter character * 18 + colour stride.
    /// </summary>
    ColorConfig GetConfig(int _index, int _index2, int _color)
    {
        if (_index2 == 3)
        {
            return runeSchemas[(_index * 18) + _color];
        }
        else if (_index2 == 4)
        {
            return hackSchemas[(_index * 18) + _color];
        }
        return schemas[(_index * 18 * 3) + (_index2 * 18) + _color];
    }
    /// <summary>
    /// Same indexing as GetConfig, but it reads the lists returned by GetBaseRuneSchemas,
    /// GetBaseHackSchemas and GetBaseSchemas.
    /// </summary>
    ColorConfig GetConfigBase(int _index, int _index2, int _color)
    {
        if (_index2 == 3)
        {
            return GetBaseRuneSchemas()[(_index * 18) + _color];
        }
        else if (_index2 == 4)
        {
            return GetBaseHackSchemas()[(_index * 18) + _color];
        }
        return GetBaseSchemas()[(_index * 18 * 3) + (_index2 * 18) + _color];
    }

    /// <summary>
    /// Writes one schema using the same layout as GetConfig, with _index3 as the colour index.
    /// </summary>
    void SetSchema(int _index, int _index2, int _index3, ColorConfig _config)
    {
        if (_index2 == 3)
        {
            runeSchemas[(_index * 18) + _index3] = _config;
        }
        else if (_index2 == 4)
        {
            hackSchemas[(_index * 18) + _index3] = _config;
        }
        else
        {
            schemas[(_index * 18 * 3) + (_index2 * 18) + _index3] = _config;
        }
    }

    /// <summary>
    /// Maps a hue in 0..1 to a fully saturated RGB colour using three clamped ramps. Example: H = 0
    /// gives R = 2 clamped to 1, G = 0 and B = -2 clamped to 0, which is pure red; H = 1/3 gives
    /// (0, 1, 0), green.
    /// </summary>
    Vector3 Hue(float H)
    {
        float R = Mathf.Abs(H * 6 - 3) - 1;
        float G = 2 - Mathf.Abs(H * 6 - 2);
        float B = 2 - Mathf.Abs(H * 6 - 4);
        return new Vector3(Mathf.Clamp01(R), Mathf.Clamp01(G), Mathf.Clamp01(B));
    }

    Color HSVtoRGB(Vector3 HSV)
    {
        // Blends the pure hue toward white by saturation, then scales by value; S = 0 yields the
        // gray (V, V, V).
        Vector3 RGB = ((Hue(HSV.x) - Vector3.one) * HSV.y + Vector3.one) * HSV.z;
        return new Color(RGB.x, RGB.y, RGB.z, 1);
    }

    /// <summary>
    /// Returns hue in r, saturation in g and value in b, each in 0..1 for inputs in 0..1, with
    /// alpha 1. A gray input (Delta 0) keeps hue and saturation at 0, which avoids dividing by
    /// zero.
    /// </summary>
    Color RGBtoHSV(Vector3 RGB)
    {
        Vector3 HSV = Vector3.zero;
        HSV.z = Mathf.Max(RGB.x, Mathf.Max(RGB.y, RGB.z));
        float min = Mathf.Min(RGB.x, Mathf.Min(RGB.y, RGB.z));
        float Delta = HSV.z - min;
        if (Delta != 0)
        {
            HSV.y = Delta / HSV.z;
            // Trace for pure green (0, 1, 0): Delv is (1, 0, 1), then (0, -1, -1), then (2, 3,
            // -1). The green branch picks x = 2, and 2 / 6 gives hue 1/3.
            Vector3 Delv = (Vector3.one * HSV.z - RGB) / Delta;
            Delv = new Vector3(Delv.x - Delv.z, Delv.y - Delv.x, Delv.z - Delv.y);
            Delv = new Vector3(Delv.x + 2, Delv.y + 4, Delv.z);
            if (RGB.x >= HSV.z)
                HSV.x = Delv.z;
            else if (RGB.y >= HSV.z)
                HSV.x = Delv.x;
            else
                HSV.x = Delv.y;
            HSV.x = HSV.x / 6;
            // Dropping the integer part wraps a negative result from the red branch into 0..1.
            // Example: (1, 0, 0.5) gives -0.5 / 6, about -0.083, which becomes about 0.917.
            HSV.x = HSV.x - Mathf.Floor(HSV.x);
        }
        return new Color(HSV.x, HSV.y, HSV.z, 1);
    }

    /// <summary>
    /// Scales a colour's distance from its luma, taken with the 0.299, 0.587 and 0.114 weights, by
    /// twice hsbc.a. A value of 0.5 leaves the colour unchanged, 0 turns it gray, and 0.25 moves
    /// red (1, 0, 0) to about (0.65, 0.15, 0.15). Alpha comes through from startColor.
    /// </summary>
    Color applyHSBEffect(Color startColor, Color hsbc)
    {
        var _contrast = hsbc.a * 2;

        var color = startColor;
        var hsv = new Vector3(color.r, color.g, color.b);

        var d = Vector3.Dot(hsv, new Vector3(.299f, .587f, .114f)) * Vector3.one;
        var result = d + _contrast * (hsv - d);
        return new Color(result.x, result.y, result.z, color.a);
    }

    /// <summary>
    /// Same lookup as GetConfig(_chibi, 4): the colour chosen for the character's hack layer picks
    /// one of that character's 18 hack schemas.
    /// </summary>
    ColorConfig GetHackConfig(int _chibi)
    {
        int layer = HackLayer()[_chibi];
        ColorConfig hackColor;
        int _color = configs.prefs[(_chibi * 3) + layer].content;

        hackColor = hackSchemas[18 * _chibi + _color];

        return hackColor;
    }

    /// <summary>
    /// Recolours source sprite _index for character _index2 into chibis[_index]. The source alpha
    /// marks which colour slot a pixel belongs to; recoloured pixels come out opaque, while fully
    /// opaque pixels and nearly transparent ones keep their colour. The texture is then patched and
    /// wrapped in a sprite with the source pivot and scale.
    /// </summary>
    void MakeIt(int _index, int _index2)
    {
        Sprite sprite;
        Color[] pixels;
        sprite = originals[_index];
        pixels = sprite.texture.GetPixels((int)sprite.rect.x, (int)sprite.rect.y, (int)sprite.rect.width, (int)sprite.rect.height);
        Color[] newPixels = new Color[pixels.Length];
        ColorConfig[] colors = new ColorConfig[3] { GetConfig(_index2, 0), GetConfig(_index2, 1), GetConfig(_index2, 2) };

        ColorConfig hackColor = GetHackConfig(_index2);

        // For character 3's sprites 13 to 15, when entry 9 (that character's layer 0) holds colour
        // 17, a fixed darkened config replaces schema 17; its saturation of 0 turns those pixels
        // gray.
        if (_index2 == 3)
        {
            if (_index == 13 || _index == 14 || _index == 15)
            {
                if (configs.prefs[9].content == 17)
                {
                    colors[0] = new Texturizer.ColorConfig()
                    {
                        bright = -0.4f,
                        saturation = 0,
                        hue = 0.142f,
                        color = new Color(1, 1, 1)
                    }; ;
                }
            }
        }

        for (int i = 0; i < pixels.Length; i++)
        {
            Color original_color;

            original_color = pixels[i];
            // Near-black RGB is snapped to exact zero, so the non-black test below leaves such
            // pixels untouched.
            if (original_color.r < 0.01 && original_color.g < 0.01 && original_color.b < 0.01)
            {
                original_color.r = 0;
                original_color.g = 0;
                original_color.b = 0;
            }
            Color color = original_color;

            // Only pixels with alpha strictly between 0.1 and 1 are marker pixels to recolour.
            if (original_color.a > 0.1f && original_color.a < 1)
            {
                if (original_color.r != 0 || original_color.b != 0 || original_color.g != 0)
                {
                    float hue = 0;
                    float bright = 0;
                    float sat = 0;
                    Color clr = Color.white;

                    color.a = 1;

                    // Alpha bands choose the slot: below 0.55 the hack colour, 0.55 to 0.65 layer
                    // 2, 0.65 to 0.80 layer 1, and 0.80 up to 1 layer 0, because the starting
                    // value 0 also covers 0.9 and above. Example: alpha 0.7 selects layer 1.
                    int original_character = 0;
                    if (original_color.a < 0.55)
                        original_character = -1;
                    else if (original_color.a < 0.65)
                        original_character = 2;
                    else if (original_color.a < 0.80)
                        original_character = 1;
                    else if (original_color.a < 0.9)
                        original_character = 0;

                    if (original_character >= 0)
                    {
                        hue = colors[original_character].hue;
                        bright = colors[original_character].bright;
                        sat = colors[original_character].saturation;
                        clr = colors[original_character].color;
                    }
                    else
                    {
                        hue = hackColor.hue;
                        bright = hackColor.bright;
                        sat = hackColor.saturation;
                        clr = hackColor.color;
                    }

                    // The hue offset is added and wrapped once, so 0.9 plus 0.2 becomes 0.1.
                    // Brightness is added to value without clamping.
                    Color hsv = RGBtoHSV(new Vector3(color.r, color.g, color.b));
                    hsv.r += hue;
                    hsv.b += bright;
                    if (hsv.r > 1f)
                    {
                        hsv.r--;
                    }

                    Color result = HSVtoRGB(new Vector3(hsv.r, hsv.g, hsv.b));

                    // Saturation is applied after the round trip to RGB; a value of 0.5 leaves the
                    // colour as it is.
                    result = applyHSBEffect(result, new Color(hue, bright, 1, sat));

                    color = new Color(result.r, result.g, result.b, color.a);
                    // result carries alpha 1 from HSVtoRGB, so the pixel is opaque before the tint
                    // multiplies all four channels, alpha included.
                    color = result;

                    color *= clr;
                }
            }

            newPixels[i] = color;
        }

        // Sized to the sprite rect, so the pixel array read above maps row by row onto the new
        // texture.
        Texture2D texture2D = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height, TextureFormat.ARGB32, false);
        texture2D.SetPixels(newPixels);
        texture2D.filterMode = FilterMode.Bilinear;
        texture2D.wrapMode = TextureWrapMode.Clamp;
        texture2D.Apply();

        // Each character has four source sprites: _index / 4 is the character and _index % 4 - 1
        // is the frame. So index 13 gives character 3, frame 0, and index 12 gives frame -1.
        texture2D = PatchIt(_index / 4, _index % 4 - 1, texture2D);
        // Sprite.Create takes the pivot as a 0..1 fraction, so the source pivot in pixels is
        // divided by the rect size.
        Vector2 pivot = new Vector2(sprite.pivot.x / sprite.rect.width, sprite.pivot.y / sprite.rect.height);
        Sprite newSprite = Sprite.Create(texture2D, new Rect(0f, 0f, (float)texture2D.width, (float)texture2D.height), pivot, sprite.pixelsPerUnit);

        chibis[_index] = newSprite;
        // The previous texture is destroyed only after chibis already points at the new sprite.
        if (used[_index] != null)
        {
            UnityEngine.Object.Destroy(used[_index]);
        }
        used[_index] = texture2D;
    }

    public Sprite[] patchSprites;
    /// <summary>
    /// Overlays searched by PatchIt, each matched by character and frame.
    /// </summary>
    List<Patch> patches;

    /// <summary>
    /// Blends every patch registered for the character and frame onto the texture at the patch
    /// offset, in list order, so a later patch covers an earlier one. The same texture object is
    /// changed and returned.
    /// </summary>
    Texture2D PatchIt(int _chibi, int _frame, Texture2D _tex)
    {
        bool hasPatch = false;
        Patch patch = new Patch() { xPos = 0, yPos = 0 };
        foreach (var t in patches)
        {
            if (t.chibi == _chibi && t.frame == _frame)
            {

                patch = t;
                hasPatch = true;


                var patchPixels = patch.patch.texture.GetPixels((int)patch.patch.rect.x, (int)patch.patch.rect.y, (int)patch.patch.rect.width, (int)patch.patch.rect.height);

                for (int y = 0; y < (int)patch.patch.rect.height; y++)
                {
                    for (int x = 0; x < (int)patch.patch.rect.width; x++)
                    {
                        var color = _tex.GetPixel(x + patch.xPos, y + patch.yPos);
                        float baseAlpha = color.a;
                        color.a = 1;
                        // Patch pixels are indexed row by row from the bottom-left, matching the
                        // order GetPixels returns them in.
                        var patchColor = patchPixels[x + y * ((int)patch.patch.rect.width)];
                        float patchAlpha = patchColor.a;
                        patchColor.a = 1f;


                        // Colour is lerped by the patch alpha and the larger alpha is kept.
                        // Example: a base of red at alpha 0.2 under blue at 0.5 gives (0.5, 0,
                        // 0.5) at alpha 0.5.
                        var finalColor = Color.Lerp(color, patchColor, patchAlpha);
                        finalColor.a = Mathf.Max(baseAlpha, patchAlpha);


                        _tex.SetPixel(x + patch.xPos, y + patch.yPos, finalColor);
                    }
                }

            }
        }

        // Apply uploads the SetPixel changes, and is skipped when no patch matched.
        if (hasPatch)
            _tex.Apply();
        return _tex;
    }

    /// <summary>
    /// Picks the wrath-fire or plain variant for the first four source sprites, which form
    /// character 0's group; this is why IsCachedAnim checks wrath mode only for that character.
    /// </summary>
    void SetWrath()
    {
        for (int i = 0; i < 4; i++)
        {
            originals[i] = wrathMode ? wrathFire[i] : wrathNoFire[i];
        }
    }
    public Sprite[] originalBars;
    /// <summary>
    /// Builds the bar for colour index _index only once; an existing entry makes the call return at
    /// once. Eight indices use ready-made sprites from originalBars. The others are recoloured from
    /// energy_bar with this method's own 18-entry table, indexed by the same number.
    /// </summary>
    public void DoBar(int _index)
    {
        if (bars[_index] != null)
            return;

        Sprite sp = null;

        if (_index == 0)
            sp = originalBars[0];
        else if (_index == 1)
            sp = originalBars[2];
        else if (_index == 3)
            sp = originalBars[1];
        else if (_index == 12)
            sp = originalBars[3];
        else if (_index == 8)
            sp = originalBars[4];
        else if (_index == 9)
            sp = originalBars[5];
        else if (_index == 7)
            sp = originalBars[6];
        else if (_index == 4)
            sp = originalBars[7];

        // Ready-made sprites are stored as they are, without recolouring.
        if (sp != null)
        {
            bars[_index] = sp;
            return;
        }

        var schema = new Texturizer.ColorConfig[18];

        schema[0] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0,
            hue = 0,
            color = new Color(1, 1, 1)
        };

        schema[1] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0.5f,
            hue = 0,
            color = new Color(1, 1, 1)
        };

        schema[2] = new Texturizer.ColorConfig()
        {
            bright = 0.09f,
            saturation = 0.38f,
            hue = 0.925f,
            color = new Color(1, 1, 1)
        };

        schema[3] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0.5f,
            hue = 0.831f,
            color = new Color(1, 1, 1)
        };


        schema[4] = new Texturizer.ColorConfig()
        {
            bright = 0.15f,
            saturation = 0,
            hue = 0,
            color = new Color(1, 149f / 255f, 150f / 255f)
        };

        schema[5] = new Texturizer.ColorConfig()
        {
            bright = -0.04f,
            saturation = 0.5f,
            hue = 0.752f,
            color = new Color(1, 1, 1)
        };


        schema[6] = new Texturizer.ColorConfig()
        {
            bright = 0.21f,
            saturation = 0,
            hue = 0,
            color = new Color(165f / 255f, 103f / 255f, 208f / 255f)
        };

        schema[7] = new Texturizer.ColorConfig()
        {
            bright = -0.1f,
            saturation = 0.4f,
            hue = 0.62f,
            color = new Color(1, 1, 1)
        };


        schema[8] = new Texturizer.ColorConfig()
        {
            bright = 0.18f,
            saturation = 0.5f,
            hue = 0,
            color = new Color(0.82f, 0.91f, 1)
        };

        schema[9] = new Texturizer.ColorConfig()
        {
            bright = 0.28f,
            saturation = 0,
            hue = 0.937f,
            color = new Color(0.251f, 0.361f, 0.62f)
        };


        schema[10] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0.3f,
            hue = 0.31f,
            color = new Color(1, 1, 1)
        };

        schema[11] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0.4f,
            hue = 0.24f,
            color = new Color(0, 200f / 255f, 0)
        };


        schema[12] = new Texturizer.ColorConfig()
        {
            bright = 0.04f,
            saturation = 0.3f,
            hue = 0.078f,
            color = new Color(1, 1, 1)
        };

        schema[13] = new Texturizer.ColorConfig()
        {
            bright = -0.2f,
            saturation = 0.26f,
            hue = 0.89f,
            color = new Color(1, 1, 1)
        };


        schema[14] = new Texturizer.ColorConfig()
        {
            bright = 0.5f,
            saturation = 0,
            hue = 0.32f,
            color = new Color(79f / 255f, 51f / 255f, 36f / 255f)
        };

        schema[15] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0,
            hue = 0.934f,
            color = new Color(1, 1, 1)
        };

        schema[16] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0,
            hue = 0.869f,
            color = new Color(1, 1, 1)
        };


        schema[17] = new Texturizer.ColorConfig()
        {
            bright = -0.45f,
            saturation = 0,
            hue = 0.753f,
            color = new Color(1, 1, 1)
        };

        Sprite _tex = energy_bar;
        var pixels = _tex.texture.GetPixels((int)_tex.rect.x, (int)_tex.rect.y, (int)_tex.rect.width, (int)_tex.rect.height);
        Color[] newPixels = new Color[pixels.Length];
        var hackColor = schema[_index];

        // Unlike MakeIt, every pixel is recoloured whatever its alpha, and the source alpha is put
        // back afterwards.
        for (int i = 0; i < pixels.Length; i++)
        {
            Color original_color;
            original_color = pixels[i];
            Color color = original_color;

            {
                float hue = 0;
                float bright = 0;
                float sat = 0;
                Color clr = Color.white;


                hue = hackColor.hue;
                bright = hackColor.bright;
                sat = hackColor.saturation;
                clr = hackColor.color;


                Color hsv = RGBtoHSV(new Vector3(color.r, color.g, color.b));
                hsv.r += hue;
                hsv.b += bright;
                if (hsv.r > 1f)
                {
                    hsv.r--;
                }

                Color result = HSVtoRGB(new Vector3(hsv.r, hsv.g, hsv.b));

                result = applyHSBEffect(result, new Color(hue, bright, 1, sat));

                color = new Color(result.r, result.g, result.b, color.a);
                color = result;

                color *= clr;
                color.a = original_color.a;
            }

            newPixels[i] = color;
        }

        Texture2D texture2D = new Texture2D((int)_tex.rect.width, (int)_tex.rect.height, TextureFormat.ARGB32, false);
        texture2D.SetPixels(newPixels);
        texture2D.filterMode = FilterMode.Bilinear;
        texture2D.wrapMode = TextureWrapMode.Clamp;
        texture2D.Apply();

        Vector2 pivot = new Vector2(_tex.pivot.x / _tex.rect.width, _tex.pivot.y / _tex.rect.height);
        // Passing the source border with a full-rect mesh keeps energy_bar's nine-slice borders on
        // the new sprite.
        Sprite newSprite = Sprite.Create(texture2D, new Rect(0f, 0f, (float)texture2D.width, (float)texture2D.height), pivot, _tex.pixelsPerUnit, 0, SpriteMeshType.FullRect, _tex.border);
        bars[_index] = newSprite;
    }


    /// <summary>
    /// Uses the same recolouring as DoBar, applied to the whole thunder texture with a separate
    /// 18-entry table. Only the texture is stored, with no sprite, and a built entry is never
    /// rebuilt.
    /// </summary>
    public void DoThunder(int _index)
    {
        if (thunders[_index] != null)
            return;

        var schema = new Texturizer.ColorConfig[18];
        schema[0] = new Texturizer.ColorConfig()
        {
            bright = 0.24f,
            saturation = 0,
            hue = 0.67f,
            color = new Color(1, 1, 1)
        };

        schema[1] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0.5f,
            hue = 0.64f,
            color = new Color(1, 1, 1)
        };


        schema[2] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0.5f,
            hue = 0.608f,
            color = new Color(1, 1, 1)
        };

        schema[3] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0.5f,
            hue = 0.5f,
            color = new Color(1, 1, 1)
        };


        schema[4] = new Texturizer.ColorConfig()
        {
            bright = 0.5f,
            saturation = 0.17f,
            hue = 0.452f,
            color = new Color(1, 1, 1)
        };

        schema[5] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0.5f,
            hue = 0.433f,
            color = new Color(1, 1, 1)
        };


        schema[6] = new Texturizer.ColorConfig()
        {
            bright = 0.5f,
            saturation = 0.15f,
            hue = 0.29f,
            color = new Color(1, 1, 1)
        };

        schema[7] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0.25f,
            hue = 0.291f,
            color = new Color(1, 1, 1)
        };


        schema[8] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0.5f,
            hue = 0.016f,
            color = new Color(1, 1, 1)
        };

        schema[9] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0.3f,
            hue = 0.108f,
            color = new Color(1, 1, 1)
        };


        schema[10] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0.5f,
            hue = 0.973f,
            color = new Color(1, 1, 1)
        };

        schema[11] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0.5f,
            hue = 0.83f,
            color = new Color(1, 1, 1)
        };


        schema[12] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0.5f,
            hue = 0.745f,
            color = new Color(1, 1, 1)
        };

        schema[13] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0.2f,
            hue = 0.56f,
            color = new Color(1, 1, 1)
        };


        schema[14] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0.2f,
            hue = 0.527f,
            color = new Color(1, 1, 1)
        };

        schema[15] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0,
            hue = 0.667f,
            color = new Color(1, 1, 1)
        };


        schema[16] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0,
            hue = 0.556f,
            color = new Color(1, 1, 1)
        };


        schema[17] = new Texturizer.ColorConfig()
        {
            bright = 0,
            saturation = 0,
            hue = 0.182f,
            color = new Color(1, 1, 1)
        };

        Texture2D _tex = thunder;
        // Reads the full texture rather than a sprite rect, so the output has thunder's size.
        var pixels = _tex.GetPixels(0, 0, _tex.width, _tex.height);
        Color[] newPixels = new Color[pixels.Length];
        var hackColor = schema[_index];

        for (int i = 0; i < pixels.Length; i++)
        {
            Color original_color;
            original_color = pixels[i];
            Color color = original_color;

            {
                float hue = 0;
                float bright = 0;
                float sat = 0;
                Color clr = Color.white;


                hue = hackColor.hue;
                bright = hackColor.bright;
                sat = hackColor.saturation;
                clr = hackColor.color;


                Color hsv = RGBtoHSV(new Vector3(color.r, color.g, color.b));
                hsv.r += hue;
                hsv.b += bright;
                if (hsv.r > 1f)
                {
                    hsv.r--;
                }

                Color result = HSVtoRGB(new Vector3(hsv.r, hsv.g, hsv.b));

                result = applyHSBEffect(result, new Color(hue, bright, 1, sat));

                color = new Color(result.r, result.g, result.b, color.a);
                color = result;

                color *= clr;
                color.a = original_color.a;
            }

            newPixels[i] = color;
        }

        Texture2D texture2D = new Texture2D(_tex.width, _tex.height, TextureFormat.ARGB32, false);
        texture2D.SetPixels(newPixels);
        texture2D.filterMode = FilterMode.Bilinear;
        texture2D.wrapMode = TextureWrapMode.Clamp;
        texture2D.Apply();

        thunders[_index] = texture2D;
    }

    /// <summary>
    /// The layer whose colour picks each rune's schema: runes 4 and 7 follow layer 1, and the
    /// others follow layer 0. Only 0 to 8 are valid.
    /// </summary>
    public static int GetRuneLayer(int _rune)
    {
        int[] RuneLayer = new int[9] { 0, 0, 0, 0, 1, 0, 0, 1, 0 };
        return RuneLayer[_rune];
    }

    /// <summary>
    /// Rebuilds rune _index unless its rune-layer colour matches the cached one; _force rebuilds in
    /// any case. Every pixel is recoloured with the rune schema and keeps its source alpha. The old
    /// texture is destroyed, and CacheRune runs only after the new sprite is stored.
    /// </summary>
    void MakeRune(int _index, bool _force = false)
    {
        if (IsCachedRune(_index) && !_force)
            return;

        Sprite _tex = original_runes[_index];
        var pixels = _tex.texture.GetPixels((int)_tex.rect.x, (int)_tex.rect.y, (int)_tex.rect.width, (int)_tex.rect.height);
        Color[] newPixels = new Color[pixels.Length];
        var hackColor = GetConfig(_index, 3);

        for (int i = 0; i < pixels.Length; i++)
        {
            Color original_color;

            original_color = pixels[i];

            Color color = original_color;

            {
                float hue = 0;
                float bright = 0;
                float sat = 0;
                Color clr = Color.white;

                hue = hackColor.hue;
                bright = hackColor.bright;
                sat = hackColor.saturation;
                clr = hackColor.color;

                Color hsv = RGBtoHSV(new Vector3(color.r, color.g, color.b));
                hsv.r += hue;
                hsv.b += bright;
                if (hsv.r > 1f)
                {
                    hsv.r--;
                }

                Color result = HSVtoRGB(new Vector3(hsv.r, hsv.g, hsv.b));

                result = applyHSBEffect(result, new Color(hue, bright, 1, sat));

                color = new Color(result.r, result.g, result.b, color.a);
                color = result;

                color *= clr;
                color.a = original_color.a;

            }

            newPixels[i] = color;
        }

        Texture2D texture2D = new Texture2D((int)_tex.rect.width, (int)_tex.rect.height, TextureFormat.ARGB32, false);
        texture2D.SetPixels(newPixels);
        texture2D.filterMode = FilterMode.Bilinear;
        texture2D.wrapMode = TextureWrapMode.Clamp;
        texture2D.Apply();

        Vector2 pivot = new Vector2(_tex.pivot.x / _tex.rect.width, _tex.pivot.y / _tex.rect.height);
        Sprite newSprite = Sprite.Create(texture2D, new Rect(0f, 0f, (float)texture2D.width, (float)texture2D.height), pivot, _tex.pixelsPerUnit);
        runes[_index] = newSprite;
        if (usedRunes[_index] != null)
        {
            UnityEngine.Object.Destroy(usedRunes[_index]);
        }
        usedRunes[_index] = texture2D;
        CacheRune(_index);
    }
    /// <summary>
    /// Returns a hue-shifted copy of any sprite without touching the class's arrays, so the caller
    /// owns the new texture. Value and tint stay unchanged, and the fixed 0.5 saturation leaves
    /// applyHSBEffect with no effect. Hue wraps only once and only from above, so the result stays
    /// in range when _HUE is in 0..1.
    /// </summary>
    public Sprite DoTexHUE(Sprite _tex, float _HUE)
    {
        var pixels = _tex.texture.GetPixels((int)_tex.rect.x, (int)_tex.rect.y, (int)_tex.rect.width, (int)_tex.rect.height);
        Color[] newPixels = new Color[pixels.Length];

        for (int i = 0; i < pixels.Length; i++)
        {
            Color original_color;

            original_color = pixels[i];

            Color color = original_color;

            {
                float hue = _HUE;



                Color hsv = RGBtoHSV(new Vector3(color.r, color.g, color.b));
                hsv.r += hue;
                if (hsv.r > 1f)
                {
                    hsv.r--;
                }

                Color result = HSVtoRGB(new Vector3(hsv.r, hsv.g, hsv.b));

                result = applyHSBEffect(result, new Color(hue, 0, 1, 0.5f));

                color = new Color(result.r, result.g, result.b, color.a);
                color = result;

                // The source alpha is put back, since result would otherwise be opaque.
                color.a = original_color.a;

            }

            newPixels[i] = color;
        }

        Texture2D texture2D = new Texture2D((int)_tex.rect.width, (int)_tex.rect.height, TextureFormat.ARGB32, false);
        texture2D.SetPixels(newPixels);
        texture2D.filterMode = FilterMode.Bilinear;
        texture2D.wrapMode = TextureWrapMode.Clamp;
        texture2D.Apply();

        Vector2 pivot = new Vector2(_tex.pivot.x / _tex.rect.width, _tex.pivot.y / _tex.rect.height);
        Sprite newSprite = Sprite.Create(texture2D, new Rect(0f, 0f, (float)texture2D.width, (float)texture2D.height), pivot, _tex.pixelsPerUnit);
        return newSprite;
    }
}
