/*
 * Builds a fixed table of ColorConfig presets from literals and returns it as a List. A preset is
 * found only by its position in that list. One private method on the Texturizer MonoBehaviour does
 * all the work: it creates an empty list, appends entries in a single straight run of Add calls,
 * and returns the list. It reads no parameter, field or outside state. Each entry sets four
 * members: bright, saturation and hue as floats, plus a UnityEngine Color tint. Entries carry no
 * key of their own, so inserting or deleting a row moves every later entry to a new index.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Texturizer : MonoBehaviour
{
    /// <summary>
    /// Takes no input and reads no Texturizer field, so every call produces the same values in the
    /// same order. Each call allocates a new List and, through the object initializers, new
    /// ColorConfig values. A caller that edits the returned list or its entries therefore changes
    /// only that result, never the table a later call builds. The list starts at default capacity
    /// and grows as the Adds arrive, so the whole table is rebuilt on every call.
    /// </summary>
    private List<ColorConfig> GetBaseSchemas()
    {
        // Entries are added in source order, so the first Add is index 0 and each following Add is
        // one higher. The finished list holds 486 entries, indices 0 to 485; any index outside
        // that range makes List indexing throw ArgumentOutOfRangeException.
        List<ColorConfig> list = new List<ColorConfig>();

        // Index 0. From here on, the rows fall into runs of 18. In most runs the row at each
        // multiple of 18 is a white-tint row with saturation 0; indices 252 and 432 are the
        // exceptions. The last three rows of a run, offsets 15 to 17, mostly carry white tints and
        // saturation 0. Worked example: index 69 is 18 × 3 + 15, and its trio has bright -0.209,
        // -0.418 and -0.766.
        list.Add(new ColorConfig { bright=0.176f, saturation=0.0f, hue=0.167f, color=new Color(1f, 1f, 1f) });
        // Index 1. Its tint (1, 0.84, 0.17) opens a tint order that several later runs repeat at
        // offsets 1 to 14. The order goes from yellow-orange through reds, pinks, purples, cyan,
        // blue and greens to browns. Indices 73, 109 and 145 start that same sequence at offset 1
        // of their runs.
        list.Add(new ColorConfig { bright=0.23f, saturation=0.0f, hue=0.18f, color=new Color(1f, 0.84f, 0.17f) });
        // Index 2. Every Color in this table is built with the three-argument constructor, so each
        // tint's alpha is 1. The stored value here is (1, 1, 1, 1).
        list.Add(new ColorConfig { bright=0.18f, saturation=0.42f, hue=0.1f, color=new Color(1f, 1f, 1f) });
        // Index 3. The row with bright 0, saturation 0.5, hue 0 and a white tint is the most
        // repeated entry. Before the uniform tail it sits at indices 3, 21, 38, 55, 85, 93, 119,
        // 142, 156, 170, 188, 202, 229, 243, 276, 294, 328, 363, 392, 399, 417 and 432, which is
        // 22 places. Copies with equal field values differ only by index.
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        // Index 4. Bright 0.9 is among the largest in the table; only index 72 (0.919) and index
        // 90 (1.019) go higher. The tint (1, 0.84, 0.82) is one of the few non-white tints in this
        // first run.
        list.Add(new ColorConfig { bright=0.9f, saturation=0.1f, hue=0.98f, color=new Color(1f, 0.84f, 0.82f) });
        list.Add(new ColorConfig { bright=0.3f, saturation=0.38f, hue=0.95f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.49f, saturation=0.17f, hue=0.8f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.2f, saturation=0.24f, hue=0.8f, color=new Color(1f, 1f, 1f) });
        // Index 8. This is a tinted row whose saturation is written 0.0f. That is the same float
        // as the 0f used elsewhere, so the two spellings store identical values.
        list.Add(new ColorConfig { bright=0.46f, saturation=0.0f, hue=0.23f, color=new Color(0f, 0.75f, 0.86f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.35f, hue=0.6f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.53f, saturation=0.0f, hue=0.1f, color=new Color(0.34f, 0.84f, 0.76f) });
        list.Add(new ColorConfig { bright=0.53f, saturation=0.0f, hue=0.09f, color=new Color(0f, 0.62f, 0f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.42f, hue=0.26f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.04f, saturation=0.27f, hue=0.08f, color=new Color(1f, 0.85f, 0.76f) });
        // Index 14 holds the first negative bright, -0.28. Across the table bright runs from
        // -0.897 at index 341 up to 1.019 at index 90. Code reading this field therefore receives
        // values on both sides of zero and, at one index, above 1.
        list.Add(new ColorConfig { bright=-0.28f, saturation=0.23f, hue=0.07f, color=new Color(1f, 1f, 1f) });
        // Index 15 is the first of this run's closing trio: 0.378, -0.099 and -0.487, each lower
        // than the one before. The same falling shape recurs at 69 to 71, 159 to 161 and 339 to
        // 341, where the last value reaches -0.766, -0.7 and -0.897.
        list.Add(new ColorConfig { bright=0.378f, saturation=0.0f, hue=0.071f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.099f, saturation=0.0f, hue=0.071f, color=new Color(1f, 1f, 1f) });
        // Index 17. Hue here is 1, not 0. The two are different float values, so an equality test
        // against 0 treats them apart. Hue 1 also appears at indices 35, 254, 311 and 364.
        list.Add(new ColorConfig { bright=-0.487f, saturation=0.088f, hue=1f, color=new Color(1f, 1f, 1f) });
        // Index 18 starts the second 18-row run. Like index 0, it is a white-tint row with
        // saturation 0 and a small positive bright (0.22 against 0.176).
        list.Add(new ColorConfig { bright=0.22f, saturation=0.0f, hue=0.185f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.16f, saturation=0.5f, hue=0.14f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.13f, saturation=0.37f, hue=0.09f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.75f, saturation=0.1f, hue=0.99f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.52f, saturation=0.28f, hue=0.97f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.63f, saturation=0.14f, hue=0.81f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.48f, saturation=0.13f, hue=0.79f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.22f, saturation=0.27f, hue=0.53f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.4f, saturation=0.17f, hue=0.63f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.12f, saturation=0.26f, hue=0.48f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.01f, saturation=0.24f, hue=0.34f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.12f, saturation=0.32f, hue=0.24f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.29f, hue=0.07f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.14f, saturation=0.226f, hue=0.071f, color=new Color(1f, 1f, 1f) });
        // Indices 33 and 34 set bright and saturation to 0 and differ only in hue, 0.167 against
        // 0.082. The same zero-bright, zero-saturation pattern repeats at 51 and 52, at 105 to
        // 107, and in many later closing trios.
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.167f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.082f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.16f, saturation=0.04f, hue=1f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.17f, saturation=0.0f, hue=0.085f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0.08f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        // Index 39 has the same bright 0 and saturation 0.5 as the recurring row, and only its hue
        // (0.907) differs. Rows that differ from the recurring row in hue alone also sit at
        // indices 37, 56, 171, 181 to 183, 189, 192, 311 and 362.
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0.907f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.62f, saturation=0.15f, hue=0.93f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.46f, saturation=0.34f, hue=0.89f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.39f, saturation=0.15f, hue=0.75f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.32f, saturation=0.2f, hue=0.7f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.56f, hue=0.44f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.2f, saturation=0.25f, hue=0.53f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.12f, saturation=0.31f, hue=0.41f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.02f, saturation=0.34f, hue=0.26f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.1f, saturation=0.32f, hue=0.17f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.29f, hue=0.98f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.27f, saturation=0.26f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.053f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.764f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.23f, saturation=0.06f, hue=0.89f, color=new Color(1f, 1f, 1f) });
        // Index 54 opens the fourth run: bright 0.226, saturation 0.0, hue exactly 0, white tint.
        list.Add(new ColorConfig { bright=0.226f, saturation=0.0f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0.95f, color=new Color(1f, 1f, 1f) });
        // Index 57 is offset 3 of its run. Its tint (0.79, 0.02, 0.09) is almost the same as the
        // offset-3 tints at 111, 129 and 201, although the rows around it here are mostly white.
        list.Add(new ColorConfig { bright=0.33f, saturation=0.0f, hue=0f, color=new Color(0.79f, 0.02f, 0.09f) });
        list.Add(new ColorConfig { bright=0.62f, saturation=0.14f, hue=0.89f, color=new Color(0.98f, 0.89f, 0.94f) });
        list.Add(new ColorConfig { bright=0.07f, saturation=0.38f, hue=0.82f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.13f, saturation=0.16f, hue=0.65f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.13f, saturation=0.23f, hue=0.67f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.05f, saturation=0.299f, hue=0.441f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.21f, saturation=0.29f, hue=0.47f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.237f, hue=0.356f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.02f, saturation=0.0f, hue=0f, color=new Color(0.05f, 0.75f, 0f) });
        list.Add(new ColorConfig { bright=0.26f, saturation=0.0f, hue=0f, color=new Color(0.46f, 0.83f, 0.17f) });
        list.Add(new ColorConfig { bright=0.27f, saturation=0.0f, hue=0f, color=new Color(0.61f, 0.25f, 0f) });
        list.Add(new ColorConfig { bright=0.39f, saturation=0.0f, hue=0f, color=new Color(0.31f, 0.2f, 0.14f) });
        // Index 69. Bright -0.418 is exactly twice the -0.209 just before it. Index 71 then drops
        // to -0.766, which gives this closing trio its falling shape.
        list.Add(new ColorConfig { bright=-0.209f, saturation=0.0f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.418f, saturation=0.0f, hue=0f, color=new Color(1f, 1f, 1f) });
        // Index 71. The tint components are unequal and unrounded. With the implicit alpha of 1,
        // the stored Color is (0.5765295, 0.5694717, 0.5447692, 1).
        list.Add(new ColorConfig { bright=-0.766f, saturation=0.0f, hue=0f, color=new Color(0.5765295f, 0.5694717f, 0.5447692f) });
        // Index 72, the highest bright of any run opener at 0.919. In the run it opens, offsets 1
        // to 14 are tinted rows with saturation 0, apart from index 85.
        list.Add(new ColorConfig { bright=0.919f, saturation=0.0f, hue=0f, color=new Color(1f, 1f, 1f) });
        // Index 73, offset 1. The runs starting at 108, 144, 198 and 216 put a tint near (1, 0.84,
        // 0.17) at the same offset; indices 109, 145, 199 and 217 hold it.
        list.Add(new ColorConfig { bright=0.617f, saturation=0.0f, hue=0.054f, color=new Color(1f, 0.6383488f, 0.01773751f) });
        list.Add(new ColorConfig { bright=0.23f, saturation=0.0f, hue=0.11f, color=new Color(1f, 0.51f, 0f) });
        list.Add(new ColorConfig { bright=0.48f, saturation=0.0f, hue=0.09f, color=new Color(0.75f, 0.03f, 0.09f) });
        list.Add(new ColorConfig { bright=0.4f, saturation=0.0f, hue=0.12f, color=new Color(1f, 0.51f, 0.54f) });
        list.Add(new ColorConfig { bright=0.51f, saturation=0.0f, hue=0.05f, color=new Color(0.88f, 0.22f, 0.44f) });
        list.Add(new ColorConfig { bright=0.53f, saturation=0.0f, hue=0.12f, color=new Color(0.65f, 0.4f, 0.82f) });
        // Index 79 repeats index 78 field for field: bright 0.53, saturation 0, hue 0.12 and tint
        // (0.65, 0.4, 0.82). A lookup at either index returns equal values.
        list.Add(new ColorConfig { bright=0.53f, saturation=0.0f, hue=0.12f, color=new Color(0.65f, 0.4f, 0.82f) });
        // Index 80, offset 8. Its tint is (0, 0.75, 0.86). Indices 8, 116, 134, 224 and 260 hold
        // the same or nearly the same tint.
        list.Add(new ColorConfig { bright=0.53f, saturation=0.0f, hue=0.09f, color=new Color(0f, 0.75f, 0.86f) });
        list.Add(new ColorConfig { bright=0.58f, saturation=0.0f, hue=0.11f, color=new Color(0.09f, 0.34f, 0.6f) });
        list.Add(new ColorConfig { bright=0.52f, saturation=0.0f, hue=0.15f, color=new Color(0.34f, 0.84f, 0.76f) });
        list.Add(new ColorConfig { bright=0.12f, saturation=0.0f, hue=0.12f, color=new Color(0f, 0.84f, 0f) });
        list.Add(new ColorConfig { bright=0.44f, saturation=0.0f, hue=0.12f, color=new Color(0.46f, 0.77f, 0.17f) });
        // Index 85, the recurring row again, sitting at offset 13 of a tinted run. Other runs hold
        // a brown tint near (0.54, 0.29, 0.16) at this offset, for example index 121. Deleting
        // this row would shift index 86 and everything after it down by one.
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        // Index 86, offset 14. The tint (0.31, 0.2, 0.14) appears unchanged at offset 14 of the
        // runs at 108, 144 and 252, that is at indices 122, 158 and 266.
        list.Add(new ColorConfig { bright=0.68f, saturation=0.0f, hue=0.09f, color=new Color(0.31f, 0.2f, 0.14f) });
        // Indices 87 to 89 form this run's closing trio: bright 0.18, 0.01 and -0.11, all with
        // white tints and saturation 0.
        list.Add(new ColorConfig { bright=0.18f, saturation=0.0f, hue=0.149f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.01f, saturation=0.0f, hue=0.149f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.11f, saturation=0.0f, hue=0.814f, color=new Color(1f, 1f, 1f) });
        // Index 90. Bright 1.019 is the largest in the table and the only value above 1. This
        // opener also has hue 0.563, where most openers sit near 0 to 0.2.
        list.Add(new ColorConfig { bright=1.019f, saturation=0.0f, hue=0.563f, color=new Color(1f, 1f, 1f) });
        // Indices 91 and 92 pair saturations 0.5 and 0.433 with tints (1, 0.790153, 1) and (1,
        // 0.7990827, 1). Indices 415 and 416, offsets 1 and 2 of a later run, use a similar pair:
        // (1, 0.89, 1) and (1, 0.81, 1).
        list.Add(new ColorConfig { bright=0.302f, saturation=0.5f, hue=0.147f, color=new Color(1f, 0.790153f, 1f) });
        list.Add(new ColorConfig { bright=0.352f, saturation=0.433f, hue=0.089f, color=new Color(1f, 0.7990827f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.65f, saturation=0.14f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.26f, saturation=0.34f, hue=0.96f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.49f, saturation=0.12f, hue=0.8f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.49f, saturation=0.18f, hue=0.78f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.35f, saturation=0.29f, hue=0.54f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.1f, saturation=0.23f, hue=0.61f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.18f, saturation=0.19f, hue=0.47f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.16f, saturation=0.34f, hue=0.33f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.05f, saturation=0.39f, hue=0.26f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.04f, saturation=0.33f, hue=0.05f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.13f, saturation=0.06f, hue=0.04f, color=new Color(1f, 0.83f, 0.74f) });
        // Indices 105 to 107 all have bright and saturation 0 and differ only in hue: 0.196, 0.1
        // and 0.71. Index 105 is identical field for field to index 357.
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.196f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.1f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.71f, color=new Color(1f, 1f, 1f) });
        // Index 108 opens a run whose rows through index 122 use hue 0.73 to 0.75. Saturation is 0
        // in that run except at index 116 (0.06) and at the recurring row at 119.
        list.Add(new ColorConfig { bright=0.25f, saturation=0f, hue=0.74f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.36f, saturation=0f, hue=0.74f, color=new Color(1f, 0.84f, 0.18f) });
        list.Add(new ColorConfig { bright=0.33f, saturation=0f, hue=0.75f, color=new Color(1f, 0.61f, 0.17f) });
        list.Add(new ColorConfig { bright=0.56f, saturation=0f, hue=0.73f, color=new Color(0.79f, 0.03f, 0.09f) });
        list.Add(new ColorConfig { bright=0.36f, saturation=0f, hue=0.75f, color=new Color(1f, 0.59f, 0.59f) });
        list.Add(new ColorConfig { bright=0.28f, saturation=0f, hue=0.74f, color=new Color(1f, 0.06f, 0.44f) });
        list.Add(new ColorConfig { bright=0.51f, saturation=0f, hue=0.74f, color=new Color(0.65f, 0.41f, 0.82f) });
        list.Add(new ColorConfig { bright=0.46f, saturation=0f, hue=0.74f, color=new Color(0.5f, 0.22f, 0.63f) });
        // Index 116 is the only row in this run with a saturation other than 0 or 0.5.
        list.Add(new ColorConfig { bright=0.6f, saturation=0.06f, hue=0.74f, color=new Color(0f, 0.69f, 0.86f) });
        list.Add(new ColorConfig { bright=0.57f, saturation=0f, hue=0.74f, color=new Color(0.09f, 0.34f, 0.59f) });
        list.Add(new ColorConfig { bright=0.39f, saturation=0f, hue=0.74f, color=new Color(0.34f, 0.84f, 0.75f) });
        // Index 119 is the recurring row at offset 11. That is where index 83 holds the green tint
        // (0, 0.84, 0), so this run's tint sequence has no green at that offset.
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.38f, saturation=0f, hue=0.74f, color=new Color(0.46f, 0.83f, 0.16f) });
        list.Add(new ColorConfig { bright=0.39f, saturation=0f, hue=0.74f, color=new Color(0.54f, 0.29f, 0.16f) });
        list.Add(new ColorConfig { bright=0.52f, saturation=0f, hue=0.74f, color=new Color(0.31f, 0.2f, 0.14f) });
        // Indices 123 to 125 are this run's closing trio, but unlike most trios the middle row is
        // tinted, (0.51, 0.78, 1), and none of the three brights is negative.
        list.Add(new ColorConfig { bright=0.203f, saturation=0f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.09f, saturation=0f, hue=0.95f, color=new Color(0.51f, 0.78f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.37f, color=new Color(1f, 1f, 1f) });
        // Index 126 opens a run in which every row from 127 to 140 is tinted with saturation 0.
        // Hue is 0.62 through 136, except 0.65 at 130, and 0.6 from 137 to 140.
        list.Add(new ColorConfig { bright=0.21f, saturation=0f, hue=0.57f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.2f, saturation=0f, hue=0.62f, color=new Color(1f, 0.83f, 0.18f) });
        list.Add(new ColorConfig { bright=0.2f, saturation=0f, hue=0.62f, color=new Color(1f, 0.6f, 0.18f) });
        list.Add(new ColorConfig { bright=0.31f, saturation=0f, hue=0.62f, color=new Color(0.78f, 0.02f, 0.09f) });
        list.Add(new ColorConfig { bright=0.2f, saturation=0f, hue=0.65f, color=new Color(1f, 0.59f, 0.59f) });
        list.Add(new ColorConfig { bright=0.21f, saturation=0f, hue=0.62f, color=new Color(1f, 0.07f, 0.43f) });
        list.Add(new ColorConfig { bright=0.21f, saturation=0f, hue=0.62f, color=new Color(0.65f, 0.4f, 0.81f) });
        list.Add(new ColorConfig { bright=0.2f, saturation=0f, hue=0.62f, color=new Color(0.5f, 0.22f, 0.63f) });
        list.Add(new ColorConfig { bright=0.2f, saturation=0f, hue=0.62f, color=new Color(0f, 0.74f, 0.86f) });
        list.Add(new ColorConfig { bright=0.26f, saturation=0f, hue=0.62f, color=new Color(0.28f, 0.46f, 0.74f) });
        list.Add(new ColorConfig { bright=0.21f, saturation=0f, hue=0.62f, color=new Color(0.35f, 0.84f, 0.76f) });
        list.Add(new ColorConfig { bright=0.2f, saturation=0f, hue=0.6f, color=new Color(0.23f, 0.65f, 0.27f) });
        list.Add(new ColorConfig { bright=0.2f, saturation=0f, hue=0.6f, color=new Color(0.54f, 0.83f, 0.16f) });
        list.Add(new ColorConfig { bright=0.25f, saturation=0f, hue=0.6f, color=new Color(0.66f, 0.39f, 0.22f) });
        list.Add(new ColorConfig { bright=0.24f, saturation=0f, hue=0.6f, color=new Color(0.54f, 0.33f, 0.23f) });
        list.Add(new ColorConfig { bright=0.09f, saturation=0f, hue=0.57f, color=new Color(1f, 1f, 1f) });
        // Index 142, the recurring row, falls inside the closing trio. Index 141 (bright 0.09)
        // precedes it and index 143 (bright -0.17) follows it.
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.17f, saturation=0f, hue=0.6f, color=new Color(1f, 1f, 1f) });
        // Index 144 opens a run of hue-0 tinted rows running to 158. It is broken at 147 and 149
        // (saturation 0.5), at 152 and 153 (saturation 0.24 and 0.2 with white tints), and by the
        // recurring row at 156.
        list.Add(new ColorConfig { bright=0.176f, saturation=0f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.31f, saturation=0f, hue=0f, color=new Color(1f, 0.83f, 0.17f) });
        list.Add(new ColorConfig { bright=0.31f, saturation=0f, hue=0f, color=new Color(1f, 0.6f, 0.17f) });
        list.Add(new ColorConfig { bright=0.01f, saturation=0.5f, hue=0.78f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.44f, saturation=0f, hue=0f, color=new Color(1f, 0.59f, 0.59f) });
        // Index 149 has tint (1, 1, 0.89), close to but not equal to white. Code that tests for an
        // all-1 tint would treat it as tinted.
        list.Add(new ColorConfig { bright=0.01f, saturation=0.5f, hue=0.69f, color=new Color(1f, 1f, 0.89f) });
        list.Add(new ColorConfig { bright=0.4f, saturation=0f, hue=0f, color=new Color(0.64f, 0.4f, 0.82f) });
        list.Add(new ColorConfig { bright=0.59f, saturation=0f, hue=0f, color=new Color(0.5f, 0.22f, 0.62f) });
        list.Add(new ColorConfig { bright=0.01f, saturation=0.24f, hue=0.3f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.01f, saturation=0.2f, hue=0.37f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.31f, saturation=0f, hue=0f, color=new Color(0.34f, 0.83f, 0.76f) });
        list.Add(new ColorConfig { bright=0.31f, saturation=0f, hue=0f, color=new Color(0f, 0.62f, 0.15f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.63f, saturation=0f, hue=0f, color=new Color(0.53f, 0.29f, 0.16f) });
        list.Add(new ColorConfig { bright=0.89f, saturation=0f, hue=0f, color=new Color(0.31f, 0.2f, 0.14f) });
        // Indices 159 to 161 carry bright -0.1, -0.34 and -0.7, each lower than the last.
        list.Add(new ColorConfig { bright=-0.1f, saturation=0f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.34f, saturation=0.2f, hue=0.34f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.7f, saturation=0f, hue=0.23f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.13f, saturation=0f, hue=0.651f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.19f, saturation=0f, hue=0.67f, color=new Color(1f, 0.75f, 0.18f) });
        list.Add(new ColorConfig { bright=0.19f, saturation=0f, hue=0.67f, color=new Color(1f, 0.6f, 0.17f) });
        // Indices 165 to 169 and 172 carry unrounded tints, for example (1, 0.03122192,
        // 0.07805479) at 165. They keep the same tint order as the rounded runs, from red through
        // pink and purple to teal.
        list.Add(new ColorConfig { bright=0.205f, saturation=0f, hue=0f, color=new Color(1f, 0.03122192f, 0.07805479f) });
        list.Add(new ColorConfig { bright=0.587f, saturation=0f, hue=0f, color=new Color(1f, 0.4952458f, 0.5264677f) });
        list.Add(new ColorConfig { bright=0.56f, saturation=0f, hue=0.02f, color=new Color(0.8806995f, 0.06050884f, 0.4333228f) });
        list.Add(new ColorConfig { bright=0.429f, saturation=0f, hue=0f, color=new Color(0.6494263f, 0.4040248f, 0.8146968f) });
        list.Add(new ColorConfig { bright=0.452f, saturation=0f, hue=0f, color=new Color(0.4991805f, 0.2237297f, 0.6243854f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0.078f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.588f, saturation=0f, hue=0f, color=new Color(0.3438475f, 0.8409327f, 0.7663699f) });
        // Index 173 has tint (0, 1, 0) and bright -0.1, a negative bright inside a run of positive
        // tinted rows.
        list.Add(new ColorConfig { bright=-0.1f, saturation=0f, hue=0f, color=new Color(0f, 1f, 0f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.34f, hue=0.718f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.7f, saturation=0f, hue=0f, color=new Color(0.54f, 0.29f, 0.16f) });
        list.Add(new ColorConfig { bright=0.88f, saturation=0f, hue=0f, color=new Color(0.3f, 0.2f, 0.14f) });
        // Indices 177 to 179 close this run, but the last of them has bright 0.15 rather than a
        // negative value. Not every closing trio falls below zero.
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.75f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.32f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.15f, saturation=0f, hue=0.149f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.647f, color=new Color(1f, 1f, 1f) });
        // Indices 181 to 183 share bright 0 and saturation 0.5 with the recurring row and differ
        // only in hue: 0.594, 0.56 and 0.46. Most of the run from 180 to 197 uses white tints.
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0.594f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0.56f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0.46f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.28f, saturation=0f, hue=0.67f, color=new Color(1f, 0.59f, 0.59f) });
        list.Add(new ColorConfig { bright=0.22f, saturation=0.3f, hue=0.4f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.13f, saturation=0f, hue=0.56f, color=new Color(0.67f, 0.41f, 0.81f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.23f, hue=0.22f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0.046f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.21f, hue=0.94f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.11f, saturation=0f, hue=0.55f, color=new Color(0.15f, 0.64f, 0.15f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0.665f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.22f, hue=0.51f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.08f, hue=0.47f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.56f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.52f, color=new Color(1f, 1f, 1f) });
        // Index 197. Its tint has three equal channels, (0.38, 0.38, 0.38), paired with bright
        // -0.58.
        list.Add(new ColorConfig { bright=-0.58f, saturation=0f, hue=0.55f, color=new Color(0.38f, 0.38f, 0.38f) });
        // Index 198 opens a run whose offsets 1 to 7 are tinted hue-0 rows. Offset 4 (index 202)
        // is the recurring row, where runs at 108, 126, 144, 216 and 252 hold a (1, 0.59, 0.59)
        // tint.
        list.Add(new ColorConfig { bright=0.13f, saturation=0f, hue=0.455f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.41f, saturation=0f, hue=0f, color=new Color(1f, 0.85f, 0.17f) });
        list.Add(new ColorConfig { bright=0.37f, saturation=0f, hue=0f, color=new Color(1f, 0.6f, 0.17f) });
        list.Add(new ColorConfig { bright=0.66f, saturation=0f, hue=0f, color=new Color(0.79f, 0.02f, 0.09f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.46f, saturation=0f, hue=0f, color=new Color(1f, 0.07f, 0.43f) });
        list.Add(new ColorConfig { bright=0.47f, saturation=0f, hue=0f, color=new Color(0.66f, 0.4f, 0.81f) });
        list.Add(new ColorConfig { bright=0.46f, saturation=0f, hue=0f, color=new Color(0.5f, 0.22f, 0.63f) });
        // Indices 206 to 208 break the tinted run with white tints, saturations 0.58, 1 and 0.53,
        // and negative brights. Index 207 is the first row with saturation 1, the highest
        // saturation in the table; no saturation is below 0.
        list.Add(new ColorConfig { bright=-0.11f, saturation=0.58f, hue=0.54f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.32f, saturation=1f, hue=0.62f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.26f, saturation=0.53f, hue=0.49f, color=new Color(1f, 1f, 1f) });
        // Index 209 has tint (0, 0.89, 0) with bright -0.27, followed by three positive-bright
        // tinted rows before the closing trio at 213 to 215.
        list.Add(new ColorConfig { bright=-0.27f, saturation=0f, hue=0f, color=new Color(0f, 0.89f, 0f) });
        list.Add(new ColorConfig { bright=0.55f, saturation=0f, hue=0.54f, color=new Color(0.53f, 0.69f, 0.17f) });
        list.Add(new ColorConfig { bright=0.63f, saturation=0f, hue=0.02f, color=new Color(0.54f, 0.29f, 0.16f) });
        list.Add(new ColorConfig { bright=0.85f, saturation=0f, hue=0f, color=new Color(0.31f, 0.2f, 0.15f) });
        list.Add(new ColorConfig { bright=-0.03f, saturation=0f, hue=0.65f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.1f, saturation=0f, hue=0.7f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.451f, saturation=0f, hue=0.64f, color=new Color(1f, 1f, 1f) });
        // Index 216 opens a run whose rows 217 to 228 are all tinted with saturation 0 and hue
        // between 0.09 and 0.14. The recurring row follows at 229.
        list.Add(new ColorConfig { bright=0.401f, saturation=0f, hue=0.121f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.48f, saturation=0f, hue=0.1f, color=new Color(1f, 0.83f, 0.18f) });
        list.Add(new ColorConfig { bright=0.53f, saturation=0f, hue=0.12f, color=new Color(1f, 0.6f, 0.17f) });
        list.Add(new ColorConfig { bright=0.63f, saturation=0f, hue=0.09f, color=new Color(0.78f, 0.03f, 0.08f) });
        list.Add(new ColorConfig { bright=0.58f, saturation=0f, hue=0.13f, color=new Color(1f, 0.59f, 0.59f) });
        list.Add(new ColorConfig { bright=0.56f, saturation=0f, hue=0.11f, color=new Color(0.88f, 0.06f, 0.44f) });
        list.Add(new ColorConfig { bright=0.61f, saturation=0f, hue=0.14f, color=new Color(0.65f, 0.41f, 0.81f) });
        list.Add(new ColorConfig { bright=0.6f, saturation=0f, hue=0.13f, color=new Color(0.5f, 0.22f, 0.63f) });
        list.Add(new ColorConfig { bright=0.6f, saturation=0f, hue=0.13f, color=new Color(0f, 0.74f, 0.87f) });
        list.Add(new ColorConfig { bright=0.62f, saturation=0f, hue=0.13f, color=new Color(0.24f, 0.35f, 0.55f) });
        list.Add(new ColorConfig { bright=0.53f, saturation=0f, hue=0.13f, color=new Color(0.34f, 0.84f, 0.76f) });
        list.Add(new ColorConfig { bright=0.33f, saturation=0f, hue=0.13f, color=new Color(0f, 0.69f, 0f) });
        list.Add(new ColorConfig { bright=0.59f, saturation=0f, hue=0.13f, color=new Color(0.46f, 0.83f, 0.17f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.16f, saturation=0.34f, hue=0f, color=new Color(1f, 1f, 1f) });
        // Indices 231 to 233 carry bright 0.24, 0 and -0.28, each lower than the last.
        list.Add(new ColorConfig { bright=0.24f, saturation=0f, hue=0.11f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.142f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.28f, saturation=0f, hue=0.57f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.351f, saturation=0f, hue=0.558f, color=new Color(1f, 1f, 1f) });
        // Indices 235 to 248, except the recurring row at 243, use saturations from 0.29 to 1 and,
        // apart from index 235, white tints. This is the densest block of high saturations in the
        // table.
        list.Add(new ColorConfig { bright=0.37f, saturation=0.59f, hue=0.56f, color=new Color(1f, 0.84f, 0.68f) });
        list.Add(new ColorConfig { bright=0.33f, saturation=0.87f, hue=0.47f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.05f, saturation=1f, hue=0.39f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.54f, saturation=0.29f, hue=0.4f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.18f, saturation=0.89f, hue=0.34f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.31f, saturation=0.4f, hue=0.15f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.06f, saturation=0.5f, hue=0.19f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.33f, saturation=0.57f, hue=0.91f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.13f, saturation=0.7f, hue=0.86f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.77f, hue=0.71f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.26f, saturation=0.8f, hue=0.63f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.61f, hue=0.44f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.13f, saturation=0.43f, hue=0.43f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.24f, saturation=0f, hue=0.6f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.452f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.25f, saturation=0f, hue=0f, color=new Color(1f, 1f, 1f) });
        // Index 252 is the one opener with saturation 0.5. It differs from the recurring row only
        // by bright 0.01.
        list.Add(new ColorConfig { bright=0.01f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.05f, saturation=0f, hue=0f, color=new Color(1f, 0.83f, 0.18f) });
        // Index 254 combines hue 1 with a tint, (1, 0.59, 0.22). Its neighbours in this run use
        // hue 0 or 0.08.
        list.Add(new ColorConfig { bright=0.11f, saturation=0f, hue=1f, color=new Color(1f, 0.59f, 0.22f) });
        list.Add(new ColorConfig { bright=0.08f, saturation=0f, hue=0.08f, color=new Color(0.78f, 0.03f, 0.08f) });
        list.Add(new ColorConfig { bright=0.12f, saturation=0f, hue=0f, color=new Color(1f, 0.59f, 0.59f) });
        list.Add(new ColorConfig { bright=0.11f, saturation=0f, hue=0f, color=new Color(0.88f, 0.07f, 0.43f) });
        list.Add(new ColorConfig { bright=0.11f, saturation=0f, hue=0f, color=new Color(0.65f, 0.41f, 0.82f) });
        list.Add(new ColorConfig { bright=0.15f, saturation=0f, hue=0f, color=new Color(0.5f, 0.22f, 0.63f) });
        // Index 260 is the only row in this run with nonzero saturation (0.5). Across indices 253
        // to 266, bright stays between -0.01 and 0.19.
        list.Add(new ColorConfig { bright=0.08f, saturation=0.5f, hue=0f, color=new Color(0f, 0.75f, 0.87f) });
        list.Add(new ColorConfig { bright=0.19f, saturation=0f, hue=0f, color=new Color(0.24f, 0.35f, 0.54f) });
        list.Add(new ColorConfig { bright=-0.01f, saturation=0f, hue=0f, color=new Color(0.34f, 0.84f, 0.76f) });
        list.Add(new ColorConfig { bright=0.18f, saturation=0f, hue=0f, color=new Color(0f, 0.5f, 0f) });
        list.Add(new ColorConfig { bright=0.11f, saturation=0f, hue=0f, color=new Color(0.46f, 0.83f, 0.16f) });
        list.Add(new ColorConfig { bright=0.1f, saturation=0f, hue=0f, color=new Color(0.54f, 0.29f, 0.16f) });
        list.Add(new ColorConfig { bright=0.05f, saturation=0f, hue=0f, color=new Color(0.31f, 0.2f, 0.14f) });
        // Indices 267 to 269 carry bright -0.26, -0.64 and -0.7, and only the last has a nonzero
        // hue (0.75).
        list.Add(new ColorConfig { bright=-0.26f, saturation=0f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.64f, saturation=0f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.7f, saturation=0f, hue=0.75f, color=new Color(1f, 1f, 1f) });
        // Index 270 opens a run whose tinted rows spread hue from 0.28 to 0.94. Indices 274 and
        // 278 are white-tint rows with saturations 0.56 and 0.827.
        list.Add(new ColorConfig { bright=0.15f, saturation=0f, hue=0.373f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.2f, saturation=0f, hue=0.39f, color=new Color(1f, 0.82f, 0f) });
        list.Add(new ColorConfig { bright=0.23f, saturation=0f, hue=0.39f, color=new Color(1f, 0.55f, 0f) });
        list.Add(new ColorConfig { bright=0.23f, saturation=0f, hue=0.94f, color=new Color(1f, 0.15f, 0f) });
        list.Add(new ColorConfig { bright=0.12f, saturation=0.56f, hue=0.19f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.26f, saturation=0f, hue=0.29f, color=new Color(0.91f, 0f, 0.42f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.29f, saturation=0f, hue=0.69f, color=new Color(0.5f, 0.22f, 0.62f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.827f, hue=0.743f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.38f, saturation=0f, hue=0.62f, color=new Color(0.09f, 0.35f, 0.59f) });
        list.Add(new ColorConfig { bright=0.21f, saturation=0f, hue=0.34f, color=new Color(0.34f, 0.83f, 0.77f) });
        // Index 281 pairs a tint, (0, 0.5, 0), with saturation 0.65. In most tinted rows
        // saturation is 0.
        list.Add(new ColorConfig { bright=0.2f, saturation=0.65f, hue=0.57f, color=new Color(0f, 0.5f, 0f) });
        list.Add(new ColorConfig { bright=0.32f, saturation=0f, hue=0.69f, color=new Color(0.46f, 0.84f, 0.17f) });
        list.Add(new ColorConfig { bright=0.42f, saturation=0f, hue=0.51f, color=new Color(0.49f, 0.23f, 0.17f) });
        list.Add(new ColorConfig { bright=0.46f, saturation=0f, hue=0.28f, color=new Color(0.26f, 0.15f, 0.11f) });
        // Index 285 has bright, saturation and hue all 0 with a white tint. It differs from the
        // recurring row only in saturation, 0 against 0.5.
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.2f, saturation=0f, hue=0.851f, color=new Color(1f, 1f, 1f) });
        // Index 287. Bright -0.501 closes the trio 285 to 287, which falls 0, -0.2, -0.501.
        list.Add(new ColorConfig { bright=-0.501f, saturation=0f, hue=0.167f, color=new Color(1f, 1f, 1f) });
        // Index 288 opens a run whose rows 289 to 302, apart from the recurring row at 294, are
        // tinted with saturation 0.
        list.Add(new ColorConfig { bright=0.301f, saturation=0f, hue=0.22f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.43f, saturation=0f, hue=0.22f, color=new Color(1f, 0.79f, 0.01f) });
        list.Add(new ColorConfig { bright=0.33f, saturation=0f, hue=0.27f, color=new Color(1f, 0.54f, 0.01f) });
        list.Add(new ColorConfig { bright=0.24f, saturation=0f, hue=0.23f, color=new Color(0.97f, 0.17f, 0.1f) });
        list.Add(new ColorConfig { bright=0.43f, saturation=0f, hue=0.22f, color=new Color(0.97f, 0.51f, 0.53f) });
        list.Add(new ColorConfig { bright=0.43f, saturation=0f, hue=0.22f, color=new Color(0.97f, 0f, 0.43f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.36f, saturation=0f, hue=0.38f, color=new Color(0.51f, 0.22f, 0.62f) });
        list.Add(new ColorConfig { bright=0.32f, saturation=0f, hue=0.27f, color=new Color(0.33f, 0.67f, 0.84f) });
        list.Add(new ColorConfig { bright=0.34f, saturation=0f, hue=0.27f, color=new Color(0.08f, 0.35f, 0.6f) });
        list.Add(new ColorConfig { bright=0.26f, saturation=0f, hue=0.32f, color=new Color(0.34f, 0.83f, 0.76f) });
        list.Add(new ColorConfig { bright=0.26f, saturation=0f, hue=0.31f, color=new Color(0f, 0.51f, 0f) });
        list.Add(new ColorConfig { bright=0.4f, saturation=0f, hue=0.55f, color=new Color(0.46f, 0.83f, 0.17f) });
        // Index 301 has the unrounded tint (0.8826761, 0.5164835, 0.3884939) among rounded
        // neighbours.
        list.Add(new ColorConfig { bright=0.15f, saturation=0f, hue=0.544f, color=new Color(0.8826761f, 0.5164835f, 0.3884939f) });
        list.Add(new ColorConfig { bright=0.75f, saturation=0f, hue=0.41f, color=new Color(0.26f, 0.15f, 0.11f) });
        list.Add(new ColorConfig { bright=0.12f, saturation=0f, hue=0.164f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.174f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.16f, saturation=0f, hue=0.021f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.02f, saturation=0f, hue=0.274f, color=new Color(1f, 1f, 1f) });
        // Indices 307 to 310 share bright 0.02, saturation 0 and hue 0.23, so only their tints
        // tell them apart.
        list.Add(new ColorConfig { bright=0.02f, saturation=0f, hue=0.23f, color=new Color(1f, 0.58f, 0.18f) });
        list.Add(new ColorConfig { bright=0.02f, saturation=0f, hue=0.23f, color=new Color(1f, 0.53f, 0.18f) });
        list.Add(new ColorConfig { bright=0.02f, saturation=0f, hue=0.23f, color=new Color(1f, 0.18f, 0.18f) });
        list.Add(new ColorConfig { bright=0.02f, saturation=0f, hue=0.23f, color=new Color(1f, 0.6f, 0.6f) });
        // Index 311 differs from the recurring row only by hue 1 instead of 0.
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=1f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.27f, saturation=0f, hue=0.22f, color=new Color(0.65f, 0.4f, 0.81f) });
        list.Add(new ColorConfig { bright=0.27f, saturation=0f, hue=0.15f, color=new Color(0.5f, 0.2f, 0.62f) });
        list.Add(new ColorConfig { bright=0.21f, saturation=0f, hue=0.59f, color=new Color(0f, 0.74f, 0.86f) });
        list.Add(new ColorConfig { bright=0.8f, saturation=0f, hue=0.59f, color=new Color(0.09f, 0.35f, 0.59f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.25f, hue=0.53f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.21f, saturation=0f, hue=0.53f, color=new Color(0f, 0.56f, 0f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.34f, hue=0.31f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.17f, saturation=0.16f, hue=0.08f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.144f, hue=0.096f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.203f, color=new Color(1f, 1f, 1f) });
        // Index 322 is identical field for field to index 375: bright 0, saturation 0, hue 0.117,
        // white tint.
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.117f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.12f, saturation=0f, hue=0.711f, color=new Color(1f, 1f, 1f) });
        // Index 324 opens a run whose rows 325 to 338, apart from the recurring row at 328, carry
        // unrounded tints with saturation 0 and hue from 0.624 to 0.755.
        list.Add(new ColorConfig { bright=0.587f, saturation=0f, hue=0.666f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.455f, saturation=0f, hue=0.708f, color=new Color(1f, 0.776243f, 0.3027107f) });
        list.Add(new ColorConfig { bright=0.499f, saturation=0f, hue=0.676f, color=new Color(1f, 0.4275983f, 0f) });
        list.Add(new ColorConfig { bright=0.66f, saturation=0f, hue=0.671f, color=new Color(0.7918539f, 0f, 0f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.425f, saturation=0f, hue=0.698f, color=new Color(0.8855197f, 0.06854629f, 0.4275983f) });
        list.Add(new ColorConfig { bright=0.733f, saturation=0f, hue=0.688f, color=new Color(0.5752551f, 0.3599508f, 0.7232292f) });
        list.Add(new ColorConfig { bright=0.777f, saturation=0f, hue=0.687f, color=new Color(0.4380056f, 0.1934339f, 0.5472823f) });
        list.Add(new ColorConfig { bright=0.719f, saturation=0f, hue=0.676f, color=new Color(0f, 0.745021f, 0.8699087f) });
        list.Add(new ColorConfig { bright=0.513f, saturation=0f, hue=0.676f, color=new Color(0.09302667f, 0.3599508f, 0.6097261f) });
        list.Add(new ColorConfig { bright=0.249f, saturation=0f, hue=0.718f, color=new Color(0.4067837f, 1f, 0.9115379f) });
        list.Add(new ColorConfig { bright=0.327f, saturation=0f, hue=0.755f, color=new Color(0f, 0.4991213f, 0f) });
        list.Add(new ColorConfig { bright=0.509f, saturation=0f, hue=0.624f, color=new Color(0.4358283f, 0.7937163f, 0.1552147f) });
        list.Add(new ColorConfig { bright=0.536f, saturation=0f, hue=0.687f, color=new Color(0.488508f, 0.2332734f, 0.1661373f) });
        list.Add(new ColorConfig { bright=-0.015f, saturation=0f, hue=0.65f, color=new Color(0.3986223f, 0.2352139f, 0.1720717f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.661f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.367f, saturation=0f, hue=0.661f, color=new Color(1f, 1f, 1f) });
        // Index 341 holds the smallest bright in the table, -0.897.
        list.Add(new ColorConfig { bright=-0.897f, saturation=0f, hue=0.671f, color=new Color(1f, 1f, 1f) });
        // Index 342 opens a run made mostly of white-tint rows with saturations between 0.14 and
        // 0.56. Indices 344 and 356 are the only tinted rows in it.
        list.Add(new ColorConfig { bright=0.08f, saturation=0f, hue=0.124f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.07f, saturation=0.41f, hue=0.07f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.02f, saturation=0.5f, hue=0f, color=new Color(1f, 0.9f, 0.86f) });
        list.Add(new ColorConfig { bright=0.04f, saturation=0.56f, hue=0.95f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.55f, saturation=0.17f, hue=0.94f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.05f, saturation=0.51f, hue=0.89f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.48f, saturation=0.14f, hue=0.73f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.16f, saturation=0.19f, hue=0.74f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.11f, saturation=0.31f, hue=0.48f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.11f, saturation=0.3f, hue=0.56f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.08f, saturation=0.21f, hue=0.41f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.28f, saturation=0.36f, hue=0.27f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.42f, hue=0.2f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.22f, hue=0.98f, color=new Color(1f, 1f, 1f) });
        // Index 356 is a tinted row, (0.41, 0.24, 0.15), whose bright and saturation are both 0.
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.07f, color=new Color(0.41f, 0.24f, 0.15f) });
        // Index 357 repeats index 105 exactly: bright 0, saturation 0, hue 0.196, white tint.
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.196f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.87f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.41f, saturation=0f, hue=0.61f, color=new Color(1f, 1f, 1f) });
        // Index 360 opens a run of white-tint rows with saturations up to 0.5. The only tints are
        // at 373 and 374, just before the closing trio.
        list.Add(new ColorConfig { bright=0.15f, saturation=0f, hue=0.167f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.03f, saturation=0.45f, hue=0.14f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0.08f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.55f, saturation=0.2f, hue=1f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.45f, hue=0.95f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.03f, saturation=0.19f, hue=0.8f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.03f, saturation=0.26f, hue=0.79f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.05f, saturation=0.45f, hue=0.55f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.18f, saturation=0.32f, hue=0.61f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.05f, saturation=0.29f, hue=0.49f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.14f, saturation=0.29f, hue=0.35f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0.27f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.02f, saturation=0.14f, hue=0.02f, color=new Color(0.94f, 0.75f, 0.58f) });
        list.Add(new ColorConfig { bright=-0.1f, saturation=0f, hue=0.1f, color=new Color(0.44f, 0.27f, 0.18f) });
        // Index 375 repeats index 322 exactly.
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.117f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.79f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.46f, saturation=0f, hue=0.69f, color=new Color(1f, 1f, 1f) });
        // Index 378 opens a run that keeps the usual tint order at most offsets. Where the tint is
        // white instead, at offsets 4, 6 and 10 (indices 382, 384 and 388), saturation is 1, 0.92
        // and 1.
        list.Add(new ColorConfig { bright=0.6f, saturation=0f, hue=0.2f, color=new Color(1f, 1f, 1f) });
        // Index 379 is unusual in pairing an offset-1 tint with saturation 0.75. At offset 1 of
        // runs such as those at 108 and 144, saturation is 0.
        list.Add(new ColorConfig { bright=0.6f, saturation=0.75f, hue=0.13f, color=new Color(1f, 0.84f, 0.18f) });
        list.Add(new ColorConfig { bright=0.72f, saturation=0f, hue=0.18f, color=new Color(1f, 0.6f, 0.18f) });
        list.Add(new ColorConfig { bright=0.5f, saturation=0f, hue=0.18f, color=new Color(0.82f, 0.03f, 0.1f) });
        list.Add(new ColorConfig { bright=0.55f, saturation=1f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.58f, saturation=0f, hue=0.13f, color=new Color(1f, 0.07f, 0.43f) });
        list.Add(new ColorConfig { bright=0.48f, saturation=0.92f, hue=0.78f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.72f, saturation=0f, hue=0.16f, color=new Color(0.5f, 0.22f, 0.63f) });
        list.Add(new ColorConfig { bright=0.68f, saturation=0f, hue=0.22f, color=new Color(0f, 0.75f, 0.87f) });
        list.Add(new ColorConfig { bright=0.5f, saturation=0f, hue=0.16f, color=new Color(0.09f, 0.34f, 0.59f) });
        list.Add(new ColorConfig { bright=0.48f, saturation=1f, hue=0.46f, color=new Color(1f, 1f, 1f) });
        // Indices 389 and 390 combine saturation 1 with pale tints, (0.76, 1, 0.61) and (0.84, 1,
        // 0.55). Index 391 follows with saturation 0.78.
        list.Add(new ColorConfig { bright=0.22f, saturation=1f, hue=0.32f, color=new Color(0.76f, 1f, 0.61f) });
        list.Add(new ColorConfig { bright=0.5f, saturation=1f, hue=0.25f, color=new Color(0.84f, 1f, 0.55f) });
        list.Add(new ColorConfig { bright=0.27f, saturation=0.78f, hue=0.02f, color=new Color(0.75f, 0.59f, 0.48f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.39f, saturation=0f, hue=0.15f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.21f, saturation=0f, hue=0.73f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.07f, saturation=0f, hue=0f, color=new Color(1f, 1f, 1f) });
        // Index 396 opens a run made mostly of white-tint rows with saturation. Indices 400 and
        // 407 hold tinted rows with saturation 0.
        list.Add(new ColorConfig { bright=0.23f, saturation=0f, hue=0.18f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.19f, saturation=0.5f, hue=0.14f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.11f, saturation=0.58f, hue=0.1f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.25f, saturation=0f, hue=0.18f, color=new Color(1f, 0.58f, 0.59f) });
        list.Add(new ColorConfig { bright=0.04f, saturation=0.5f, hue=0.93f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.47f, saturation=0.09f, hue=0.82f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.24f, saturation=0.2f, hue=0.79f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.1f, saturation=0.24f, hue=0.53f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.21f, hue=0.62f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.35f, hue=0.48f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.18f, color=new Color(0.18f, 0.74f, 0.21f) });
        list.Add(new ColorConfig { bright=0.1f, saturation=0.37f, hue=0.25f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.23f, hue=0.04f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.1f, saturation=0.15f, hue=0.05f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.18f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.07f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.11f, saturation=0f, hue=0.73f, color=new Color(1f, 1f, 1f) });
        // Index 414 opens the last run before the uniform rows, which mixes tinted rows (418, 420,
        // 423, 427, 428) with white-tint rows that carry saturation.
        list.Add(new ColorConfig { bright=0.25f, saturation=0f, hue=0.17f, color=new Color(1f, 1f, 1f) });
        // Indices 415 and 416 use pale tints (1, 0.89, 1) and (1, 0.81, 1), similar to indices 91
        // and 92.
        list.Add(new ColorConfig { bright=0.19f, saturation=0.48f, hue=0.15f, color=new Color(1f, 0.89f, 1f) });
        list.Add(new ColorConfig { bright=0.09f, saturation=0.6f, hue=0.13f, color=new Color(1f, 0.81f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.68f, saturation=0f, hue=0.12f, color=new Color(1f, 0.58f, 0.59f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.54f, hue=0.95f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.43f, saturation=0f, hue=0.22f, color=new Color(0.65f, 0.41f, 0.8f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.27f, hue=0.8f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.4f, hue=0.55f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.19f, color=new Color(0.09f, 0.35f, 0.59f) });
        list.Add(new ColorConfig { bright=0.09f, saturation=0.25f, hue=0.48f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.26f, saturation=0.34f, hue=0.35f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.05f, saturation=0.5f, hue=0.26f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0.23f, saturation=0f, hue=0.18f, color=new Color(0.49f, 0.23f, 0.16f) });
        list.Add(new ColorConfig { bright=0.09f, saturation=0f, hue=0.21f, color=new Color(0.27f, 0.18f, 0.16f) });
        // Indices 429 to 431 carry bright 0, 0 and -0.6, the last falling trio before the uniform
        // rows.
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.27f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0f, hue=0.61f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=-0.6f, saturation=0f, hue=0.18f, color=new Color(1f, 1f, 1f) });
        // Index 432 already has the same values as every row after it. Since 432 is 18 × 24, the
        // uniform rows fill three whole 18-row runs: 432 to 449, 450 to 467 and 468 to 485.
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        // Index 433. From here to the end, every row is identical: bright 0, saturation 0.5, hue 0
        // and a white tint. These rows still count toward the list's length, so they keep indices
        // up to 485 valid. A new preset can replace one of these rows in place, which keeps its
        // index and the total count unchanged. Appending after them instead makes the list longer.
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        // Index 434. Counting 432 and the 53 rows from 433 on, 54 consecutive entries hold equal
        // values.
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        // Index 450, start of the second uniform 18-row run (18 × 25).
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        // Index 468, start of the last 18-row run (18 × 26).
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        // Index 483. Together with the 22 earlier copies, these uniform rows make the recurring
        // values appear at 75 indices in all.
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        // Index 484.
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });
        // Index 485, the last entry: nine characters of 54 need 486.
        list.Add(new ColorConfig { bright=0f, saturation=0.5f, hue=0f, color=new Color(1f, 1f, 1f) });

        // Returns the list just built. No field keeps a reference to it, so an Add, Insert or
        // Remove by the caller shifts indices in that result alone; the next call again builds the
        // full table.
        return list;
    }
}
