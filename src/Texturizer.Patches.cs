/*
 * Rebuilds a character's sprites from an integer index and pushes them to renderers and to the
 * shared Control frame arrays. DoMain builds the still image at slot index*4 of chibis and then
 * refreshes the rune through DoRune. DoAnimation builds slots index*4+1 to +3 for the three
 * animation frames unless that index is already cached. Update counts the auto timer down while
 * pending, editor and toggle all hold, then redraws Home.character with force set.
 * InitializeColors builds the patch list before the rune colors, hack colors and schemas.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class Texturizer : MonoBehaviour
{
    /// <summary>
    /// Each index owns four consecutive chibis slots and the still image is the first, so index 2
    /// uses slot 8; index 0 calls SetWrath before building.
    /// </summary>
    public void DoMain(int _index, bool _force = false)
    {
	if(_index == 0) SetWrath();
	MakeIt(_index * 4, _index);
	chibis_runa[_index].sprite = chibis[_index * 4];
	// _force reaches only MakeRune here, never MakeIt.
	DoRune(_index, _force);
    }

    public void DoRune(int _index, bool _force = false)
    {
	// MakeRune runs before runes is read, so the renderer receives the entry as it stands after
	// that call.
	MakeRune(_index, _force);
	renderers_runas[_index].sprite = runes[_index];
    }

    public void DoAnimation(int _index)
    {
	if(_index == 0) SetWrath();    
	// On a cache hit nothing is rebuilt and the Control frame arrays keep their old sprites,
	// though SetWrath has already run for index 0.
	if(IsCachedAnim(_index))  return;
	
	MakeIt(_index * 4 + 1, _index);
	MakeIt(_index * 4 + 2, _index);
	MakeIt(_index * 4 + 3, _index);
	
	// Slots +1, +2 and +3 feed frame0, frame1 and frame2; index 1 gives slots 5, 6 and 7.
	Control.instance.frame0[_index] = chibis[_index * 4 + 1];
	Control.instance.frame1[_index] = chibis[_index * 4 + 2];
	Control.instance.frame2[_index] = chibis[_index * 4 + 3];
	
	// The index is marked cached only after all three slots are built and assigned, so a throw
	// earlier leaves it uncached.
	CacheAnim(_index);
    }
    
    void Update()
    {
	if(pending && editor && toggle)
	{
	    // Clearing any of the three flags pauses the countdown without resetting it.
	    auto -= Time.deltaTime;
	    if(auto <= 0f)
	    {
		pending = false;
		
		// Each later delay is 0.25 seconds; the first depends on whatever auto held before.
		auto = 0.25f;
		
		DoMain((int)(Home.character), true);
	    }
	}	
    }
    
    void InitializePatches()
    {
	// A new list replaces any earlier one, so calling this again does not duplicate entries.
	patches = new List<Patch>();
	
	// The first nine entries use frame -1; every later entry uses frame 0, 1 or 2.
	patches.Add(new Patch(){
		xPos = 160,
		yPos = 276,
		patch = patchSprites[0],
		chibi = 4,
		frame = -1
	    });
	
	patches.Add(new Patch(){
		xPos = 78,
		yPos = 277,
		patch = patchSprites[2],
		chibi = 3,
		frame = -1
	    });
	
	patches.Add(new Patch(){
		xPos = 216,
		yPos = 285,
		patch = patchSprites[1],
		chibi = 3,
		frame = -1
	    });

	patches.Add(new Patch(){
		xPos = 12,
		yPos = 115,
		patch = patchSprites[3],
		chibi = 6,
		frame = -1
	    });
	
	patches.Add(new Patch(){
		xPos = 50,
		yPos = 281,
		patch = patchSprites[4],
		chibi = 3,
		frame = -1
	    });
	
	patches.Add(new Patch(){
		xPos = 235,
		yPos = 288,
		patch = patchSprites[5],
		chibi = 3,
		frame = -1
	    });

	patches.Add(new Patch(){
		xPos = 233,
		yPos = 30,
		patch = patchSprites[6],
		chibi = 3,
		frame = -1
	    });
	
	patches.Add(new Patch(){
		xPos = 120,
		yPos = 8,
		patch = patchSprites[7],
		chibi = 3,
		frame = -1
	    });
	
	patches.Add(new Patch(){
		xPos = 13,
		yPos = 33,
		patch = patchSprites[8],
		chibi = 3,
		frame = -1
	    });

	// Sprites 16, 17 and 18 repeat for frames 0, 1 and 2 with positions that differ by at most one
	// pixel between frames.
	patches.Add(new Patch(){
		xPos = 49,
		yPos = 232,
		patch = patchSprites[16],
		chibi = 3,
		frame = 0
	    });
	
	patches.Add(new Patch(){
		xPos = 118,
		yPos = 244,
		patch = patchSprites[17],
		chibi = 3,
		frame = 0
	    });
	
	patches.Add(new Patch(){
		xPos = 62,
		yPos = 212,
		patch = patchSprites[18],
		chibi = 3,
		frame = 0
	    });
	
	patches.Add(new Patch(){
		xPos = 49,
		yPos = 233,
		patch = patchSprites[16],
		chibi = 3,
		frame = 1
	    });
	
	patches.Add(new Patch(){
		xPos = 118,
		yPos = 245,
		patch = patchSprites[17],
		chibi = 3,
		frame = 1
	    });
	
	patches.Add(new Patch(){
		xPos = 62,
		yPos = 213,
		patch = patchSprites[18],
		chibi = 3,
		frame = 1
	    });

	
	patches.Add(new Patch(){
		xPos = 50,
		yPos = 232,
		patch = patchSprites[16],
		chibi = 3,
		frame = 2
	    });
	
	patches.Add(new Patch(){
		xPos = 118,
		yPos = 244,
		patch = patchSprites[17],
		chibi = 3,
		frame = 2
	    });
	
	patches.Add(new Patch(){
		xPos = 62,
		yPos = 212,
		patch = patchSprites[18],
		chibi = 3,
		frame = 2
	    });

	patches.Add(new Patch(){
		xPos = 180,
		yPos = 101,
		patch = patchSprites[9],
		chibi = 3,
		frame = 1
	    });
	
	patches.Add(new Patch(){
		xPos = 5,
		yPos = 99,
		patch = patchSprites[10],
		chibi = 3,
		frame = 1
	    });
	
	patches.Add(new Patch(){
		xPos = 90,
		yPos = 4,
		patch = patchSprites[13],
		chibi = 3,
		frame = 1
	    });

	
	patches.Add(new Patch(){
		xPos = 10,
		yPos = 109,
		patch = patchSprites[11],
		chibi = 3,
		frame = 2
	    });
	
	patches.Add(new Patch(){
		xPos = 176,
		yPos = 108,
		patch = patchSprites[12],
		chibi = 3,
		frame = 2
	    });
	
	patches.Add(new Patch(){
		xPos = 79,
		yPos = 3,
		patch = patchSprites[14],
		chibi = 3,
		frame = 2
	    });

	patches.Add(new Patch(){
		xPos = 10,
		yPos = 108,
		patch = patchSprites[11],
		chibi = 3,
		frame = 0
	    });
	
	patches.Add(new Patch(){
		xPos = 176,
		yPos = 107,
		patch = patchSprites[12],
		chibi = 3,
		frame = 0
	    });
	
	patches.Add(new Patch(){
		xPos = 102,
		yPos = 2,
		patch = patchSprites[15],
		chibi = 3,
		frame = 0
	    });

	// Sprite 19 appears once for each of frames 0, 1 and 2 with chibi 6, offset by a pixel or two
	// per frame.
	patches.Add(new Patch(){
		xPos = 13,
		yPos = 59,
		patch = patchSprites[19],
		chibi = 6,
		frame = 0
	    });
	
	patches.Add(new Patch(){
		xPos = 14,
		yPos = 61,
		patch = patchSprites[19],
		chibi = 6,
		frame = 1
	    });
	
	patches.Add(new Patch(){
		xPos = 15,
		yPos = 59,
		patch = patchSprites[19],
		chibi = 6,
		frame = 2
	    });
	
    }
    
    void InitializeColors()
    {
	InitializePatches();
	
	InitializeRuneColors();
	InitializeHackColors();
	
	schemas = GetBaseSchemas();
    }
}
