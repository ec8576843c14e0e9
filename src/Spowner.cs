/*
 * Builds rows of pickups, bricks and enemies and spawns them above the playfield. ConsumeSoul
 * first moves the soul one lane as a random walk. MakeSimpleWave then spends a difficulty budget
 * on the other lanes and runs the row through bonus-soul, spring, mega and rotating brick stages,
 * and SpawnWave places a pooled object at each lane centre. Inter waves may instead become a
 * five-brick wall, or drop the soul and add powerups, pinatas or feathers. EndLevel, EnteredPortal
 * and StartCounting reset the portal state and counters.
 */
using System.Collections.Generic;
using UnityEngine;

public class Spowner : MonoBehaviour
{
    /// <summary>
    /// Number of waves in one bonus-soul cycle. SpawnBonusSouls draws soul2Pick plus soul3Pick
    /// distinct positions from it, so that sum must not exceed this value.
    /// </summary>
    private const int soulpackMax = 10;
    private const int soul2Pick = 2;
    private const int soul3Pick = 2;

    private float nextSpawn;
    /// <summary>
    /// Run-wide difficulty shared through the class. The spring, mega and rotating brick odds read
    /// this field rather than the wave's own difficulty argument.
    /// </summary>
    public static float difficulty;
    public static float realDifficulty;
    public GameObject mummy;
    public GameObject elemental;
    public GameObject succubus;
    public GameObject gargoyle;
    public GameObject brick;
    public GameObject megaBrick;
    public GameObject brickRotate;
    public GameObject brickGargoyle;
    public GameObject brickSpring;
    public GameObject soul;
    public GameObject soul_satan;
    public GameObject soul_satan1;
    public GameObject soul_satan2;
    public GameObject portal;
    public GameObject soul2;
    public GameObject soul3;
    public GameObject feather;
    public GameObject fireball_satan;
    public GameObject pinata;
    public GameObject[] powerups;
    public static Spowner instance;
    private bool mode;
    private bool pinataGiven;
    /// <summary>
    /// Non-zero right after the soul changes lane, which makes the next ConsumeSoul keep the lane
    /// and set it back to zero. +0.5 follows a left move and -0.5 a right move.
    /// </summary>
    private float soulOffset;
    /// <summary>
    /// Wrap-around cooldown: each wrap adds 5 and each ConsumeSoul takes 1 away. While it is
    /// positive, the soul cannot leave through the edge lane it sits in.
    /// </summary>
    private int jumpCD;
    private int rotBrickMin;
    private List<int> souls2;
    private List<int> souls3;
    private int soulPack;
    private GameObject currentPortal;
    private float lastWall;
    private float lastPowerup;
    private bool decidedInterWave;
    public bool pauseSpawnTilPortal;
    private float bonusPosition;
    private float bonusPositionTime;
    private float bonusPositionSpeed;
    /// <summary>
    /// Lane count. Restart and MakeSimpleWave set it to 3, and it must match the wave length so
    /// that ConsumeSoul's lane and the random slots in MakeInterWave fit the array.
    /// </summary>
    private int slots = 4;
    private int lastSoul = 1;
    private readonly float[] difficultiesFirst = new float[] { 5f, 10f, 50f, 50f, 100f, 100f, 200f, 200f, 350f, 350f };
    private readonly float[] difficultiesNext = new float[] { 100f, 100f, 100f, 200f, 200f, 200f, 350f, 350f, 350f };
    private float bonusSoulRatio = 0.2f;
    private float bonusSoulTime = 0.25f;

    public static float maxTime = 0.8f;

    /// <summary>
    /// Full playfield width. Lanes run from -width/2 to +width/2, so Control.limit acts as the
    /// half-width.
    /// </summary>
    public float width
    {
        get
        {
            return Control.limit * 2f;
        }
    }

    private void Start()
    {
        instance = this;
        Restart();
    }

    public void Restart()
    {
        difficulty = 0f;
        realDifficulty = 0f;
        lastWall = 0f;
        soulPack = 0;
        slots = 3;
    }

    private bool IsSoul(GameObject _go)
    {
        bool isSoul = false;
        isSoul |= _go == soul;
        isSoul |= _go == soul2;
        isSoul |= _go == soul3;
        isSoul |= _go == pinata;
        isSoul |= _go == feather;
        foreach (GameObject powerup in powerups)
        {
            isSoul |= _go == powerup;
        }
        return isSoul;
    }

    public GameObject[] SpawnWave(GameObject[] _wave)
    {
        float spawnHeight = 7f;
        // Lanes split the width evenly and objects sit at lane centres: with width 6 and 3
        // entries, slotWidth is 2 and x is -2, 0 and 2.
        float slotWidth = width / _wave.Length;
        GameObject[] spawned = new GameObject[_wave.Length];
        for (int i = 0; i < _wave.Length; i++)
        {
            float x = width / -2f + slotWidth * (i + 0.5f);
            Vector3 position = new Vector3(x, spawnHeight, 0f);
            if (_wave[i] != null)
            {
                GameObject reference = _wave[i];
                Vector3 offset = Vector3.zero;
                spawned[i] = PoolMaster.SpawnReference("Entities", reference.name, position + offset, Quaternion.identity);
            }
        }
        return spawned;
    }

    /// <summary>
    /// Picks the soul lane for the next wave: stay, step left or step right, and a step past an
    /// edge wraps to the opposite lane and starts jumpCD. Example with 3 lanes: from lane 2, a
    /// right step gives 3, which wraps to 0 and adds 5 to jumpCD. The next call only clears
    /// soulOffset, and until jumpCD runs out the soul in lane 0 cannot step left.
    /// </summary>
    private int ConsumeSoul()
    {
        bool canGoLeft = !(jumpCD > 0 && lastSoul == 0);
        bool canGoRight = !(jumpCD > 0 && lastSoul == slots - 1);
        if (jumpCD > 0)
        {
            jumpCD--;
        }
        int optionCount = 1;
        if (canGoLeft)
        {
            optionCount++;
        }
        if (canGoRight)
        {
            optionCount++;
        }
        int index = 0;
        int[] moves = new int[optionCount];
        if (canGoLeft)
        {
            moves[index] = -1;
            index++;
        }
        moves[index] = 0;
        index++;
        if (canGoRight)
        {
            moves[index] = 1;
        }
        int choice = Random.Range(0, optionCount);
        int target = lastSoul;
        if (soulOffset == 0f)
        {
            target += moves[choice];
            if (target < 0)
            {
                target = slots - 1;
                jumpCD += 5;
            }
            else if (target >= slots)
            {
                target = 0;
                jumpCD += 5;
            }
            if (target != lastSoul)
            {
                // Choice 0 can only have moved the soul if it was the left step, since choice 0
                // means stay when left is blocked.
                soulOffset = choice == 0 ? 0.5f : -0.5f;
            }
        }
        else
        {
            // A lane change on the previous call forces one wave in the same lane before the next
            // step.
            soulOffset = 0f;
        }
        lastSoul = target;
        return target;
    }

    private void DoLineas()
    {
        float spawnHeight = 7f;
        float slotWidth = width / slots;
        for (int i = 0; i < slots; i++)
        {
            float x = width / -2f + slotWidth * (i + 0.5f);
            Vector3 top = new Vector3(x, spawnHeight, 0f);
            Vector3 bottom = new Vector3(x, spawnHeight * -1f, 0f);
            Debug.DrawLine(top, bottom, Color.red);
        }
        Debug.DrawLine(new Vector3(-0.5f * width, spawnHeight, 0f), new Vector3(-0.5f * width, -1f * spawnHeight, 0f), Color.cyan);
        Debug.DrawLine(new Vector3(0.5f * width, spawnHeight, 0f), new Vector3(0.5f * width, -1f * spawnHeight, 0f), Color.cyan);
    }

    /// <summary>
    /// Builds a three-lane row with the soul in lane _soul (0 to 2) and at most one enemy. limit
    /// caps the number of obstacles, so 0 gives a row with only the soul.
    /// </summary>
    private GameObject[] MakeSimpleWave(int _soul, float _difficulty, bool _enemies, int limit = int.MaxValue)
    {
        slots = 3;
        float enemyThreshold = 0.6f;
        float remaining = _difficulty;
        GameObject[] wave = new GameObject[slots];
        wave[_soul] = soul;
        List<int> freeSlots = new List<int>();
        for (int i = 0; i < wave.Length; i++)
        {
            GameObject entry = wave[i];
            if (entry == null)
            {
                freeSlots.Add(i);
            }
        }
        // Repeated entries weight the pick: mummy 4 of 8, elemental 2, gargoyle and succubus 1
        // each.
        List<GameObject> enemies = new List<GameObject>();
        if (_enemies)
        {
            enemies.Add(mummy);
        }
        if (_enemies)
        {
            enemies.Add(gargoyle);
        }
        if (_enemies)
        {
            enemies.Add(mummy);
        }
        if (_enemies)
        {
            enemies.Add(mummy);
        }
        if (_enemies)
        {
            enemies.Add(elemental);
        }
        if (_enemies)
        {
            enemies.Add(succubus);
        }
        if (_enemies)
        {
            enemies.Add(elemental);
        }
        if (_enemies)
        {
            enemies.Add(mummy);
        }
        // Every free lane draws a roll from the remaining budget and spends roll times placed. An
        // obstacle needs a roll of at least 3 times placed, so each extra obstacle is harder.
        // Example with difficulty 10: a roll of 6 passes (6 >= 3), leaving a budget of 4 and
        // placed at 2. The next roll is below 4 and cannot reach 6, so this row gets one obstacle.
        int placed = 1;
        bool enemyPlaced = false;
        while (freeSlots.Count > 0)
        {
            int pick = Random.Range(0, freeSlots.Count);
            float roll = Random.Range(0f, remaining);
            remaining -= roll * placed;
            if (roll >= 3f * placed && placed <= limit)
            {
                // Until an enemy is placed, each obstacle becomes one with chance 0.4 when enemies
                // are enabled; otherwise it is a plain brick.
                if (!enemyPlaced && _enemies && Random.Range(0f, 1f) > enemyThreshold)
                {
                    enemyPlaced = true;
                    int enemyIndex = Random.Range(0, enemies.Count);
                    wave[freeSlots[pick]] = enemies[enemyIndex];
                    if (enemies[enemyIndex] == succubus)
                    {
                        enemies.RemoveAll(obstacle => obstacle == succubus);
                    }
                }
                else
                {
                    wave[freeSlots[pick]] = brick;
                }
                placed++;
            }
            freeSlots.RemoveAt(pick);
        }
        // Order matters: a spring clears the row's plain bricks before the mega and rotating
        // stages look for bricks, so those two stages change nothing in a row with a spring.
        wave = SpawnBonusSouls(wave, _soul);
        wave = PossibleSpringBrick(wave);
        wave = ClearMovingPlatforms(wave);
        wave = PossibleMegaBrick(wave);
        wave = PossibleRotBrick(wave);
        return wave;
    }

    private GameObject[] PossibleRotBrick(GameObject[] _wave)
    {
        // The chance is 0.25 times difficulty/200, capped at 1: difficulty 100 gives 12.5%, and
        // 200 or more gives 25%.
        float factor = Mathf.Clamp01(difficulty / 200f);
        if (rotBrickMin <= 0 && Random.Range(0f, 1f) < 0.25f * factor)
        {
            // Starts the cooldown even when there is no brick to replace; the next four calls only
            // count it down.
            rotBrickMin = 4;
            List<int> brickSlots = new List<int>();
            int index = 0;
            foreach (GameObject entry in _wave)
            {
                if (entry == brick)
                {
                    brickSlots.Add(index);
                }
                index++;
            }
            if (brickSlots.Count > 0)
            {
                _wave[brickSlots[Random.Range(0, brickSlots.Count)]] = brickRotate;
            }
        }
        else
        {
            rotBrickMin--;
        }
        return _wave;
    }

    private GameObject[] PossibleMegaBrick(GameObject[] _wave)
    {
        float factor = Mathf.Clamp01(difficulty / 200f);
        if (Random.Range(0f, 1f) < 0.25f * factor)
        {
            List<int> brickSlots = new List<int>();
            int index = 0;
            foreach (GameObject entry in _wave)
            {
                if (entry == brick)
                {
                    brickSlots.Add(index);
                }
                index++;
            }
            if (brickSlots.Count > 0)
            {
                _wave[brickSlots[Random.Range(0, brickSlots.Count)]] = megaBrick;
            }
        }
        return _wave;
    }

    private GameObject[] PossibleSpringBrick(GameObject[] _wave)
    {
        // Scaled over 300 instead of 200, so difficulty 150 gives 12.5%.
        float factor = Mathf.Clamp01(difficulty / 300f);
        if (Random.Range(0f, 1f) < 0.25f * factor)
        {
            List<int> brickSlots = new List<int>();
            int index = 0;
            foreach (GameObject entry in _wave)
            {
                if (entry == brick)
                {
                    brickSlots.Add(index);
                }
                index++;
            }
            if (brickSlots.Count > 0)
            {
                _wave[brickSlots[Random.Range(0, brickSlots.Count)]] = brickSpring;
            }
        }
        return _wave;
    }

    /// <summary>
    /// Keeps the first spring brick and empties later ones. When a spring exists, it also removes
    /// every plain brick from the row.
    /// </summary>
    private GameObject[] ClearMovingPlatforms(GameObject[] _wave)
    {
        bool hasSpring = false;
        for (int i = 0; i < _wave.Length; i++)
        {
            if (_wave[i] == brickSpring)
            {
                if (hasSpring)
                {
                    _wave[i] = null;
                }
                else
                {
                    hasSpring = true;
                }
            }
        }
        if (hasSpring)
        {
            for (int i = 0; i < _wave.Length; i++)
            {
                if (_wave[i] == brick)
                {
                    _wave[i] = null;
                }
            }
        }
        return _wave;
    }

    private GameObject[] SpawnGargoyles(GameObject[] _wave)
    {
        for (int i = 0; i < _wave.Length; i++)
        {
            if (_wave[i] == brick && Random.Range(0f, 1f) < 0.066f)
            {
                _wave[i] = gargoyle;
            }
        }
        return _wave;
    }

    /// <summary>
    /// soulPack counts down once per row. When it lands on a value drawn into souls2 or souls3, the
    /// soul becomes soul2 or soul3, provided the matching skill distance is positive and
    /// LevelSystem.instance.metros has reached it. At zero, a new cycle draws four distinct values
    /// from 0 to 9, two per list, so the two upgrades never share a row.
    /// </summary>
    private GameObject[] SpawnBonusSouls(GameObject[] _wave, int _soulPlacement)
    {
        if (souls2 == null)
        {
            souls2 = new List<int>();
        }
        if (souls3 == null)
        {
            souls3 = new List<int>();
        }
        // Decrement first: the first call after Restart goes from 0 to -1 and draws a cycle at
        // once, and the following rows see 9 down to 0.
        soulPack--;
        float dist2 = Skills.GetValueDist2();
        if (dist2 > 0f && LevelSystem.instance.metros >= dist2 && souls2.Contains(soulPack))
        {
            souls2.Remove(soulPack);
            _wave[_soulPlacement] = soul2;
        }
        float dist3 = Skills.GetValueDist3();
        if (dist3 > 0f && LevelSystem.instance.metros >= dist3 && souls3.Contains(soulPack))
        {
            souls3.Remove(soulPack);
            _wave[_soulPlacement] = soul3;
        }
        if (soulPack <= 0)
        {
            souls2.Clear();
            souls3.Clear();
            soulPack = soulpackMax;
            List<int> positions = new List<int>();
            for (int i = 0; i < soulpackMax; i++)
            {
                positions.Add(i);
            }
            for (int i = 0; i < soul2Pick; i++)
            {
                int pick = Random.Range(0, positions.Count);
                souls2.Add(positions[pick]);
                positions.RemoveAt(pick);
            }
            for (int i = 0; i < soul3Pick; i++)
            {
                int pick = Random.Range(0, positions.Count);
                souls3.Add(positions[pick]);
                positions.RemoveAt(pick);
            }
        }
        return _wave;
    }

    private void MakeFillerWave(float _difficulty, bool _enemies = true, int limit = int.MaxValue)
    {
        GameObject[] wave = MakeSimpleWave(ConsumeSoul(), _difficulty, _enemies, limit);
        SpawnWave(wave);
    }

    /// <summary>
    /// Spawns five bricks spaced a quarter width apart from -Control.limit to +Control.limit, both
    /// edges included: with limit 4, x is -4, -2, 0, 2 and 4. The spawned instances replace the
    /// prefab references in wall before the array goes to BrickHive.
    /// </summary>
    public void MakeWallWave()
    {
        GameObject[] wall = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            wall[i] = brick;
        }
        float spawnHeight = 7f;
        float spacing = width / 4f;
        for (int i = 0; i < 5; i++)
        {
            float x = Control.limit * -1f + spacing * i;
            Vector3 position = new Vector3(x, spawnHeight, 0f);
            wall[i] = PoolMaster.SpawnReference("Entities", wall[i].name, position, Quaternion.identity);
        }
        new BrickHive(wall);
    }

    public bool PortalPresent()
    {
        return currentPortal != null && currentPortal.activeSelf;
    }

    private void MakePortal()
    {
        float spawnHeight = 7f;
        Vector3 position = new Vector3(0f, spawnHeight, 0f);
        position += Vector3.up * 6f;
        currentPortal = PoolMaster.SpawnReference("Entities", portal.name, position, Quaternion.Euler(-10f, 0f, 0f));
        currentPortal.GetComponent<Portal>().cinematic = false;
    }

    private void MakeInterWave(float _difficulty, bool _enemies = true, int _limit = int.MaxValue)
    {
        if (lastWall > 350f)
        {
            MakeWallWave();
            lastWall = 0f;
            return;
        }
        // The soul lane is still consumed so the path stays continuous; the soul itself is
        // replaced on the next line.
        int soulSlot = ConsumeSoul();
        GameObject[] wave = MakeSimpleWave(soulSlot, _difficulty, _enemies, _limit);
        // A roll in [0, difficulty] above 50 gives a brick, otherwise a gap. At difficulty 50 or
        // less it is always a gap, and at 100 it is a brick about half the time.
        wave[soulSlot] = Random.Range(0f, _difficulty) > 50f ? brick : null;
        if (lastPowerup > Skills.GetPowerupDistance())
        {
            int powerupSlot = Random.Range(0, slots);
            wave[powerupSlot] = powerups[Random.Range(0, powerups.Length)];
            // Restarting at a random value between -100 and 100 varies the distance until the next
            // powerup.
            lastPowerup = Random.Range(-100f, 100f);
        }
        // Pinata at 5% and feather at 0.2%, each in a random lane. A later step overwrites an
        // earlier one in the same lane.
        if (Random.Range(0f, 1f) < 0.05f)
        {
            int pinataSlot = Random.Range(0, slots);
            wave[pinataSlot] = pinata;
        }
        if (Random.Range(0f, 1f) < 0.002f)
        {
            int featherSlot = Random.Range(0, slots);
            wave[featherSlot] = feather;
        }
        SpawnWave(wave);
    }

    /// <summary>
    /// Clears the spawn pause and records mode. A portal is made only when requested and none is
    /// active.
    /// </summary>
    public void EndLevel(bool _mode, bool _makePortal = true)
    {
        pauseSpawnTilPortal = false;
        mode = _mode;
        if (_makePortal && !PortalPresent())
        {
            MakePortal();
        }
    }

    public void EnteredPortal()
    {
        pauseSpawnTilPortal = false;
    }

    /// <summary>
    /// nextSpawn starts at maxTime, and the powerup and wall counters restart from zero.
    /// </summary>
    public void StartCounting()
    {
        decidedInterWave = true;
        nextSpawn = maxTime;
        lastPowerup = 0f;
        lastWall = 0f;
    }
}
