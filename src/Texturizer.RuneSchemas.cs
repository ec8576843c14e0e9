/*
 * Builds the fixed table of colour adjustments for the Texturizer component, one ColorConfig per
 * position, each with a brightness offset, saturation and hue plus a base color.
 * GetBaseRuneSchemas is the file's only member; it reads and writes no shared state and has no
 * required call order. Each call builds a new list of 162 new entries, so a caller that edits what
 * it gets back does not change the result of later calls. Every entry uses pure white (1, 1, 1) as
 * its color, so entries differ only in bright, saturation and hue.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public partial class Texturizer : MonoBehaviour {
	/// <summary>
	/// Returns the entries in insertion order, and that order is the only key the list has:
	/// position 0 is the first Add and position 161 the last. Across the whole table hue runs from
	/// 0 to 0.97, saturation from 0 to 1 and bright from -1 to 0.37. Values are written out
	/// literally with no clamping or validation. The list starts at default capacity, so
	/// List&lt;T&gt; reallocates several times while it grows to 162 entries.
	/// </summary>
	private List<ColorConfig> GetBaseRuneSchemas() {
		List<ColorConfig> list = new List<ColorConfig>();
		// Position 0 is the only zero-saturation entry that is not inside one of the four-entry
		// runs that start at positions 15, 33, 51 and so on.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0f,
			hue = 0.18f,
			color = new Color(1f, 1f, 1f)
		});
		// Positions 1 to 14 keep bright at 0 or slightly above it (at most 0.05). Only saturation
		// and hue change between neighbours.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.15f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.574f,
			hue = 0.085f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 3 holds (bright 0, saturation 0.5, hue 0). The same triple appears again at
		// positions 19, 62, 81, 96, 129 and in the whole final block from 144 to 161. The table
		// does not hold distinct values.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.32f,
			hue = 0.97f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.66f,
			hue = 0.96f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.273f,
			hue = 0.75f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.03f,
			saturation = 0.36f,
			hue = 0.76f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.511f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.614f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.45f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.05f,
			saturation = 0.36f,
			hue = 0.34f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.267f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.08f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.03f,
			saturation = 0.28f,
			hue = 0.06f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 15 starts the first zero-saturation run. Runs like it start every 18 positions
		// (15, 33, 51, 69, 87, 105, 123, 141), and they are four entries long except the last one.
		// Adding or removing an entry before one of them shifts it off that spacing and moves
		// every later position.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 16 is the only second entry of a run whose bright is below 0 (-0.24). In the
		// other runs the second entry keeps bright at 0.
		list.Add(new ColorConfig {
			bright = -0.24f,
			saturation = 0f,
			hue = 0.671f,
			color = new Color(1f, 1f, 1f)
		});
		// In each zero-saturation run the third entry has the lowest bright of the run, here
		// -0.64. The value differs from run to run: -0.61 at 35, -0.48 at 53, -0.29 at 71 and -1
		// at 107.
		list.Add(new ColorConfig {
			bright = -0.64f,
			saturation = 0f,
			hue = 0.67f,
			color = new Color(1f, 1f, 1f)
		});
		// Every four-entry run ends with a positive bright, here 0.048. The others are 0.272 at 36
		// and 54, 0.208 at 72, 0.29 at 90, 0.37 at 108 and 0.06 at 126.
		list.Add(new ColorConfig {
			bright = 0.048f,
			saturation = 0f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 19 repeats position 3 exactly, right after the first zero-saturation run ends.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.74f,
			hue = 0.91f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.67f,
			hue = 0.84f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.11f,
			saturation = 0.38f,
			hue = 0.83f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.86f,
			hue = 0.8f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.16f,
			saturation = 0.19f,
			hue = 0.6f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.34f,
			hue = 0.6f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.65f,
			hue = 0.37f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.1f,
			saturation = 0.44f,
			hue = 0.43f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.31f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = -0.04f,
			saturation = 0.44f,
			hue = 0.17f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.09f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.36f,
			hue = 0.91f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.03f,
			saturation = 0.23f,
			hue = 0.88f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 33 = 15 + 18 starts the second zero-saturation run. Its entries carry hues
		// 0.375, 0.568, 0.54 and 0.898 even though saturation is 0.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0f,
			hue = 0.375f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0f,
			hue = 0.568f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = -0.61f,
			saturation = 0f,
			hue = 0.54f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 36 closes the second run with bright 0.272. Position 54 closes the third run
		// with the same value.
		list.Add(new ColorConfig {
			bright = 0.272f,
			saturation = 0f,
			hue = 0.898f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.11f,
			saturation = 0.74f,
			hue = 0.88f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.71f,
			hue = 0.84f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.87f,
			hue = 0.75f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.06f,
			saturation = 0.43f,
			hue = 0.74f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.72f,
			hue = 0.7f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 42 has the same hue, 0.511, as position 8, but with saturation 0.358 instead of
		// 0.5 and bright raised to 0.112.
		list.Add(new ColorConfig {
			bright = 0.112f,
			saturation = 0.358f,
			hue = 0.511f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.51f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.73f,
			hue = 0.27f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.34f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.24f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.12f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.938f,
			color = new Color(1f, 1f, 1f)
		});
		// Positions 49 and 50 share saturation 0.312 and hue 0.796 and differ only in bright, 0
		// here and -0.16 in the next entry.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.312f,
			hue = 0.796f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = -0.16f,
			saturation = 0.312f,
			hue = 0.796f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 51 = 15 + 2 × 18 starts the third zero-saturation run, ending at position 54.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0f,
			hue = 0.08f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0f,
			hue = 0.438f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = -0.48f,
			saturation = 0f,
			hue = 0.71f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.272f,
			saturation = 0f,
			hue = 0.636f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.07f,
			saturation = 0.93f,
			hue = 0.59f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 56 is one of three entries with saturation at its top value of 1. The other two
		// are positions 63 and 77.
		list.Add(new ColorConfig {
			bright = 0.16f,
			saturation = 1f,
			hue = 0.53f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.88f,
			hue = 0.47f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.07f,
			saturation = 0.31f,
			hue = 0.43f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.91f,
			hue = 0.42f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.42f,
			hue = 0.19f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.17f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 62 repeats (bright 0, saturation 0.5, hue 0) once more, between entries whose
		// saturations are 0.5 and 1.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 1f,
			hue = 0.09f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.94f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.65f,
			hue = 0.84f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.69f,
			hue = 0.72f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.01f,
			saturation = 0.19f,
			hue = 0.49f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 68 has bright -0.176 and the same saturation, 0.358, as position 42, with a hue
		// of 0.489 close to that entry's 0.511.
		list.Add(new ColorConfig {
			bright = -0.176f,
			saturation = 0.358f,
			hue = 0.489f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 69 = 15 + 3 × 18 starts the fourth zero-saturation run. Its third entry is
		// position 71 with bright -0.29.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0f,
			hue = 0.02f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0f,
			hue = 0.42f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = -0.29f,
			saturation = 0f,
			hue = 0.13f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.208f,
			saturation = 0f,
			hue = 0.568f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 73, with bright 0.3 and saturation 0.81, starts a stretch of raised-brightness
		// entries that lasts to position 79.
		list.Add(new ColorConfig {
			bright = 0.3f,
			saturation = 0.81f,
			hue = 0.5f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.16f,
			saturation = 0.58f,
			hue = 0.47f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.13f,
			saturation = 0.93f,
			hue = 0.39f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.14f,
			saturation = 0.58f,
			hue = 0.41f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.19f,
			saturation = 1f,
			hue = 0.37f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.16f,
			saturation = 0.358f,
			hue = 0.165f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.048f,
			saturation = 0.415f,
			hue = 0.125f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.06f,
			saturation = 0.56f,
			hue = 0.93f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 81 again uses the repeated (0, 0.5, 0) triple. Its neighbours on both sides
		// have positive bright.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.08f,
			saturation = 0.62f,
			hue = 0.85f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.03f,
			saturation = 0.51f,
			hue = 0.74f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.32f,
			hue = 0.76f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.08f,
			saturation = 0.33f,
			hue = 0.44f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.01f,
			saturation = 0.22f,
			hue = 0.4f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 87 = 15 + 4 × 18 starts the fifth run. It is the only run whose first entry has
		// a non-zero bright (0.14).
		list.Add(new ColorConfig {
			bright = 0.14f,
			saturation = 0f,
			hue = 0.4f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0f,
			hue = 0.358f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 89 is the darkest entry of the fifth run at -0.59, and the run closes at
		// position 90 with bright 0.29.
		list.Add(new ColorConfig {
			bright = -0.59f,
			saturation = 0f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.29f,
			saturation = 0f,
			hue = 0.34f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.14f,
			saturation = 0.56f,
			hue = 0.4f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.16f,
			saturation = 0.69f,
			hue = 0.32f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.11f,
			saturation = 0.9f,
			hue = 0.27f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.16f,
			saturation = 0.392f,
			hue = 0.233f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.16f,
			saturation = 0.68f,
			hue = 0.23f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 96 is another copy of the (0, 0.5, 0) triple, placed between raised-brightness
		// entries.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.24f,
			saturation = 0.5f,
			hue = 0.96f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.24f,
			saturation = 0.358f,
			hue = 0.835f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.112f,
			saturation = 0.5f,
			hue = 0.864f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.11f,
			saturation = 0.5f,
			hue = 0.7f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.16f,
			saturation = 0.5f,
			hue = 0.59f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.112f,
			saturation = 0.5f,
			hue = 0.5f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.28f,
			saturation = 0.61f,
			hue = 0.29f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.16f,
			saturation = 0.28f,
			hue = 0.29f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 105 = 15 + 5 × 18 starts the sixth zero-saturation run.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0f,
			hue = 0.313f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0f,
			hue = 0.966f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 107 holds the lowest bright in the whole table, -1. The entry right after it,
		// position 108, holds the highest, 0.37.
		list.Add(new ColorConfig {
			bright = -1f,
			saturation = 0f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.37f,
			saturation = 0f,
			hue = 0.26f,
			color = new Color(1f, 1f, 1f)
		});
		// After the sixth run, positions 109 to 122 go back to saturated entries, with hue falling
		// from 0.22 toward 0.03 and then wrapping to the high 0.8s.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.65f,
			hue = 0.22f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.92f,
			hue = 0.17f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.08f,
			saturation = 0.8f,
			hue = 0.09f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.13f,
			saturation = 0.5f,
			hue = 0.07f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.83f,
			hue = 0.03f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.13f,
			saturation = 0.25f,
			hue = 0.89f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.19f,
			saturation = 0.42f,
			hue = 0.84f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.72f,
			hue = 0.63f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.44f,
			hue = 0.69f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.55f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.08f,
			saturation = 0.51f,
			hue = 0.45f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.16f,
			saturation = 0.59f,
			hue = 0.32f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.09f,
			saturation = 0.432f,
			hue = 0.153f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.11f,
			saturation = 0.24f,
			hue = 0.14f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 123 = 15 + 6 × 18 starts the seventh run. Its first entry is all zeros apart
		// from the white color, the same as positions 15 and 141.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0f,
			hue = 0.807f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 125 is the darkest entry of the seventh run at -0.35. The run closes at
		// position 126 with a small positive bright of 0.06.
		list.Add(new ColorConfig {
			bright = -0.35f,
			saturation = 0f,
			hue = 0.75f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.06f,
			saturation = 0f,
			hue = 0.16f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.12f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.07f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 129 repeats the (0, 0.5, 0) triple one more time before the final varied
		// stretch.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0.12f,
			saturation = 0.25f,
			hue = 0.02f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.96f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = -0.06f,
			saturation = 0.17f,
			hue = 0.83f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 134 is one of the few saturated entries with a negative bright (-0.28). Most
		// saturated entries keep bright at 0 or above.
		list.Add(new ColorConfig {
			bright = -0.28f,
			saturation = 0.5f,
			hue = 0.77f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.3f,
			hue = 0.53f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = -0.08f,
			saturation = 0.46f,
			hue = 0.56f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.31f,
			hue = 0.47f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = -0.08f,
			saturation = 0.5f,
			hue = 0.35f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0.21f,
			color = new Color(1f, 1f, 1f)
		});
		// Positions 139 and 140 both use hue 0 with low saturation and negative bright, -0.08 and
		// -0.2, so they differ from position 138 and from each other.
		list.Add(new ColorConfig {
			bright = -0.08f,
			saturation = 0.14f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = -0.2f,
			saturation = 0.24f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 141 = 15 + 7 × 18 starts the last zero-saturation run. This one has only three
		// entries, because position 144 starts the filler block.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0f,
			hue = 0.64f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 143 is the darkest entry of the last run at -0.11, and no positive-brightness
		// entry follows it the way the earlier runs end.
		list.Add(new ColorConfig {
			bright = -0.11f,
			saturation = 0f,
			hue = 0.67f,
			color = new Color(1f, 1f, 1f)
		});
		// Positions 144 to 161, a whole block of 18 (144 = 8 × 18), all hold the same triple:
		// bright 0, saturation 0.5, hue 0. A lookup anywhere in this range gets identical values.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		// Position 161 is the last entry, so the list has 162 entries: (976 - 10) / 6 + 1 = 162
		// when counted by the spacing of the Add calls.
		list.Add(new ColorConfig {
			bright = 0f,
			saturation = 0.5f,
			hue = 0f,
			color = new Color(1f, 1f, 1f)
		});
		// The caller gets the list itself with no copy kept here, and the next call builds a fresh
		// one.
		return list;
	}
}
