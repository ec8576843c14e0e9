/*
 * Builds and returns a fixed, ordered list of 162 ColorConfig entries, each setting bright,
 * saturation, hue and color from literal values, for other code in the Texturizer partial class to
 * use. No fields, parameters or assets are read, so every call gives the same values in the same
 * order, and picking an entry by index always gives the same settings. A new list and new entries
 * are created on each call, so nothing a caller does to one result carries into a later call's
 * result. Adding, removing or reordering an Add call moves the index of every entry after it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Texturizer : MonoBehaviour

{
    /// <summary>
    /// Has no access modifier, so it is private and can be called only from inside Texturizer, in
    /// this file or its other partial files. It reads no instance state, so its result does not
    /// depend on when or how often it is called. Entries are numbered 0 to 161 in the order of the
    /// Add calls below. Indexing the result at 162 or higher throws ArgumentOutOfRangeException.
    /// </summary>
    List<ColorConfig> GetBaseHackSchemas()
    {
        // Starts empty with the default capacity, so the list reallocates as it grows. Its final
        // Count of 162 comes only from the number of Add calls that follow, not from any stored
        // constant, so that figure changes whenever an Add call is added or removed.
        List<ColorConfig> schemas = new List<ColorConfig>();

        // Index 0. Each initializer sets only bright, saturation, hue and color, so any other
        // member of ColorConfig keeps whatever its declaration or constructor gives it. Unity's
        // three-argument Color constructor sets alpha to 1, so every color in this list is opaque.
        // Here saturation is 0 while hue is 0.18, a pairing that recurs often below.
        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.0f,
            hue = 0.18f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.15f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 2. Values with three decimals, such as 0.574 and 0.085, sit among two-decimal
        // ones. The same number is sometimes reused in a different field of another entry, so
        // searching for a value can turn up unrelated entries.
        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.574f,
            hue = 0.085f,
            color = new Color(1f, 1f, 1f),
        });


        // Index 3 is the first entry with bright 0, saturation 0.5, hue 0 and white. The same four
        // values appear again at indices 19, 62, 81 and 96, and in all 36 entries from index 126
        // to the end. Entries with these settings can therefore be told apart only by their
        // position, not by their contents.
        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.32f,
            hue = 0.97f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.66f,
            hue = 0.96f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.273f,
            hue = 0.75f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.03f,
            saturation = 0.36f,
            hue = 0.76f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.511f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.614f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.45f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.05f,
            saturation = 0.36f,
            hue = 0.34f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.267f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.08f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.03f,
            saturation = 0.28f,
            hue = 0.06f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 15 sets bright, saturation and hue all to 0. Index 123 holds exactly the same
        // values. Indices 15 through 18 form the first run of consecutive entries with saturation
        // 0, with bright set to 0, -0.24, -0.64 and 0.51 across the run.
        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.0f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 16. bright is the only field that goes below zero anywhere in the list. Its values
        // range from -1 at index 107 up to 0.51 two entries further on here.
        schemas.Add(new ColorConfig()
        {
            bright = -0.24f,
            saturation = 0.0f,
            hue = 0.671f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = -0.64f,
            saturation = 0.0f,
            hue = 0.67f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 18 has bright 0.51, the largest bright value in the whole list. It pairs that with
        // saturation 0 and hue 0.
        schemas.Add(new ColorConfig()
        {
            bright = 0.51f,
            saturation = 0.0f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 19 repeats index 3 exactly. It is written as 0.0f where index 3 writes 0.00f, but
        // the two float literals have the same value.
        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.74f,
            hue = 0.91f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.88f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 22 is the only entry whose color is not white. Color(1f, 0.82f, 0f) gives red 1,
        // green 0.82 and blue 0, with alpha 1 supplied by the constructor. It also combines
        // saturation 0 with bright 0.31.
        schemas.Add(new ColorConfig()
        {
            bright = 0.31f,
            saturation = 0.0f,
            hue = 0.85f,
            color = new Color(1f, 0.82f, 0f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.07f,
            saturation = 0.69f,
            hue = 0.87f,
            color = new Color(1f, 1f, 1f),
        });

        // Indices 24 and 25 share hue 0.6 and differ in bright (0.16 against 0.1) and saturation
        // (0.45 against 0.51). Each is built as a separate object, so changing one does not affect
        // the other.
        schemas.Add(new ColorConfig()
        {
            bright = 0.16f,
            saturation = 0.45f,
            hue = 0.6f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.1f,
            saturation = 0.51f,
            hue = 0.6f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = -0.03f,
            saturation = 0.69f,
            hue = 0.37f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.09f,
            saturation = 0.52f,
            hue = 0.52f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.15f,
            saturation = 0.5f,
            hue = 0.31f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.44f,
            hue = 0.17f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.09f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 31. The integer literals 1 and 1 convert implicitly to float for Color's
        // parameters, so this color equals Color(1f, 1f, 1f) like its neighbours. Integer
        // arithmetic written here would be evaluated before that conversion; for example, 1/2
        // would become 0.
        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.67f,
            hue = 0.91f,
            color = new Color(1f, 1,1),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.03f,
            saturation = 0.58f,
            hue = 0.88f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 33 starts another run with saturation 0, through index 36, where bright goes 0.01,
        // 0, -0.44 and 0.272. Index 34 shares hue 0.568 with index 72 and differs from it only in
        // bright.
        schemas.Add(new ColorConfig()
        {
            bright = 0.01f,
            saturation = 0.0f,
            hue = 0.19f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.0f,
            hue = 0.568f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = -0.44f,
            saturation = 0.0f,
            hue = 0.54f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.272f,
            saturation = 0.0f,
            hue = 0.898f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.11f,
            saturation = 0.74f,
            hue = 0.88f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.71f,
            hue = 0.84f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.87f,
            hue = 0.75f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.06f,
            saturation = 0.43f,
            hue = 0.74f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.72f,
            hue = 0.7f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 42 has hue 0.511, the same hue as index 8, but different bright and saturation.
        // Saturation 0.358 here also appears at indices 61, 78 and 98, and 0.358 is the hue at
        // index 88.
        schemas.Add(new ColorConfig()
        {
            bright = 0.112f,
            saturation = 0.358f,
            hue = 0.511f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.51f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.73f,
            hue = 0.27f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.34f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.24f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.12f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.938f,
            color = new Color(1f, 1f, 1f),
        });

        // Indices 49 and 50 share saturation 0.312 and hue 0.796. They differ only in bright, 0
        // here against -0.16 in the next entry.
        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.312f,
            hue = 0.796f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = -0.16f,
            saturation = 0.312f,
            hue = 0.796f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 51 starts a run with saturation 0 through index 54, where bright goes 0, 0, -0.48
        // and 0.272. Index 54 uses the same bright, 0.272, as index 36.
        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.0f,
            hue = 0.08f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.0f,
            hue = 0.438f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = -0.48f,
            saturation = 0.0f,
            hue = 0.71f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.272f,
            saturation = 0.0f,
            hue = 0.636f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.07f,
            saturation = 0.93f,
            hue = 0.59f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 56 uses saturation 1f, the highest saturation in the list; indices 63 and 77 use
        // it too. Saturation never goes below 0 in any entry, so every saturation value lies
        // between 0 and 1. Every hue is at least 0 and below 1.
        schemas.Add(new ColorConfig()
        {
            bright = 0.16f,
            saturation = 1f,
            hue = 0.53f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.88f,
            hue = 0.47f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.07f,
            saturation = 0.31f,
            hue = 0.43f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.91f,
            hue = 0.42f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.42f,
            hue = 0.19f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.17f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 62. hue = 0 is an integer literal that converts implicitly to the field's type and
        // gives the same value as 0.0f elsewhere. Together with bright 0 and saturation 0.5, this
        // entry is another repeat of index 3.
        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 1f,
            hue = 0.09f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.94f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.65f,
            hue = 0.84f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.69f,
            hue = 0.72f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.01f,
            saturation = 0.19f,
            hue = 0.49f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = -0.176f,
            saturation = 0.358f,
            hue = 0.489f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 69 starts a run with saturation 0 through index 72, where bright goes 0, 0, -0.29
        // and 0.208. Each entry in the run still sets its own hue.
        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.0f,
            hue = 0.02f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.0f,
            hue = 0.42f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = -0.29f,
            saturation = 0.0f,
            hue = 0.13f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.208f,
            saturation = 0.0f,
            hue = 0.568f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 73 combines bright 0.3 with saturation 0.81. It is followed by several entries
        // that set both bright and saturation above zero, unlike the runs around it that use
        // saturation 0.
        schemas.Add(new ColorConfig()
        {
            bright = 0.3f,
            saturation = 0.81f,
            hue = 0.5f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.16f,
            saturation = 0.58f,
            hue = 0.47f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.13f,
            saturation = 0.93f,
            hue = 0.39f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.14f,
            saturation = 0.58f,
            hue = 0.41f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.19f,
            saturation = 1f,
            hue = 0.37f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.16f,
            saturation = 0.358f,
            hue = 0.165f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.048f,
            saturation = 0.415f,
            hue = 0.125f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.06f,
            saturation = 0.56f,
            hue = 0.93f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 81 repeats the bright 0, saturation 0.5, hue 0 settings of index 3, and sits
        // between entries whose hues are 0.93 and 0.85.
        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.08f,
            saturation = 0.62f,
            hue = 0.85f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.03f,
            saturation = 0.51f,
            hue = 0.74f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.32f,
            hue = 0.76f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.08f,
            saturation = 0.33f,
            hue = 0.44f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.01f,
            saturation = 0.22f,
            hue = 0.4f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 87 starts a run with saturation 0 through index 90, where bright goes 0.14, 0,
        // -0.59 and 0.29. The 0f literals in the next two entries have the same value as 0.0f.
        schemas.Add(new ColorConfig()
        {
            bright = 0.14f,
            saturation = 0.0f,
            hue = 0.4f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0f,
            saturation = 0f,
            hue = 0.358f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = -0.59f,
            saturation = 0f,
            hue = 0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.29f,
            saturation = 0f,
            hue = 0.34f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 91 follows the run of saturation-0 entries and keeps hue 0.4 from index 87, but
        // sets saturation to 0.56.
        schemas.Add(new ColorConfig()
        {
            bright = 0.14f,
            saturation = 0.56f,
            hue = 0.4f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.16f,
            saturation = 0.69f,
            hue = 0.32f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.11f,
            saturation = 0.9f,
            hue = 0.27f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.16f,
            saturation = 0.392f,
            hue = 0.233f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.16f,
            saturation = 0.68f,
            hue = 0.23f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 96 is the last repeat of index 3's settings before the block of identical entries
        // near the end. The two entries after it share bright 0.24.
        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.24f,
            saturation = 0.5f,
            hue = 0.96f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.24f,
            saturation = 0.358f,
            hue = 0.835f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.112f,
            saturation = 0.5f,
            hue = 0.864f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.11f,
            saturation = 0.5f,
            hue = 0.700f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.16f,
            saturation = 0.5f,
            hue = 0.59f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.112f,
            saturation = 0.5f,
            hue = 0.5f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.28f,
            saturation = 0.61f,
            hue = 0.29f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.16f,
            saturation = 0.28f,
            hue = 0.29f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 105 starts a run with saturation 0 through index 108, where bright goes 0, 0, -1
        // and 0.37. Index 108's value of 0.37 is the second-largest bright in the list, after
        // index 18.
        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.0f,
            hue = 0.313f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.0f,
            hue = 0.966f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 107 has bright -1, the lowest bright anywhere in the list. Its saturation and hue
        // are both 0.
        schemas.Add(new ColorConfig()
        {
            bright = -1f,
            saturation = 0.0f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.37f,
            saturation = 0.0f,
            hue = 0.26f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.65f,
            hue = 0.22f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.92f,
            hue = 0.17f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.08f,
            saturation = 0.8f,
            hue = 0.09f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.13f,
            saturation = 0.5f,
            hue = 0.07f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.83f,
            hue = 0.03f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.13f,
            saturation = 0.25f,
            hue = 0.89f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.19f,
            saturation = 0.42f,
            hue = 0.84f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.72f,
            hue = 0.63f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.44f,
            hue = 0.69f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.5f,
            hue = 0.55f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.08f,
            saturation = 0.51f,
            hue = 0.45f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.16f,
            saturation = 0.59f,
            hue = 0.32f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.09f,
            saturation = 0.432f,
            hue = 0.153f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.11f,
            saturation = 0.24f,
            hue = 0.14f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 123 matches index 15 exactly, with bright, saturation and hue all 0. It starts a
        // run with saturation 0 through index 125, where bright goes 0, 0 and -0.35.
        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.0f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.00f,
            saturation = 0.0f,
            hue = 0.807f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = -0.35f,
            saturation = 0.0f,
            hue = 0.75f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 126 begins a block of 36 consecutive entries, indices 126 to 161, that all hold
        // bright 0, saturation 0.5, hue 0 and white. Changing the values in any one of these Add
        // calls affects only that index.
        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 144, inside the block of identical entries. Removing an Add call here would shift
        // every later index in the block down by one.
        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        // Index 161, the 162nd and last entry. An Add call placed after this one gets index 162
        // and shifts no earlier entry.
        schemas.Add(new ColorConfig()
        {
            bright = 0.0f,
            saturation = 0.5f,
            hue = 0.0f,
            color = new Color(1f, 1f, 1f),
        });

        // Returns the list object itself, not a copy or a read-only wrapper, so the caller can
        // add, remove or replace entries. Because the next call builds everything again, such
        // changes stay with that caller's reference only.
        return schemas;
    }
}
