/*
 * Chooses what a collectible box releases and spawns it on pickup. Each GetA* method makes one
 * weighted roll over a table whose weights sum to 1. Each Get* wrapper repeats that roll while it
 * lands on petBubble and no further pet can join. OnEnable stores the pick in res. CheckCollision,
 * on contact with the player's pick area or with a pet, spawns the pick and returns the box to the
 * pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Box : Entity
{    
    public string res;
    public GameObject pet;
    /// <summary>
    /// Weighted pick: each entry adds its weight to p, and the first entry in enumeration order
    /// whose running total exceeds r wins. With r = 0.25 the totals run 0.1, 0.2, 0.3, so succubus
    /// is returned.
    /// </summary>
    public static string GetAContent()
    {
        Dictionary<string, float> dictio = new Dictionary<string, float>();
        dictio.Add("mummy", 0.1f);
        dictio.Add("gargoyle", 0.1f);
        dictio.Add("succubus", 0.1f);
        dictio.Add("elemental", 0.1f);
        dictio.Add("bubbleSoulPurple", 0.1f);
        dictio.Add("bubbleSoulRed", 0.1f);
        dictio.Add("magnet", 0.1f);
        dictio.Add("wing", 0.1f);
        dictio.Add("thunder", 0.1f);
        dictio.Add("petBubble", 0.05f);
        dictio.Add("feather", 0.03f);
        dictio.Add("pinataingame", 0.02f);
        float p = 0;
        float r = UnityEngine.Random.value;
        string result = string.Empty;
        foreach (KeyValuePair<string, float> pair in dictio)
        {
            p = p + pair.Value;
            if(r < p && result == string.Empty){
                result = pair.Key;
            }
        }
        return result;
    }
    
    /// <summary>
    /// Enemy-free version of the roll, without the mummy, gargoyle, succubus and elemental entries.
    /// </summary>
    public static string GetAContentNoEnemies()
    {
        bool jett = false;
        for (int i = 0; i < PetStats.ingamePets.Count; i++)
        {
            jett = jett || PetStats.ingamePets[i] == (int)PetStats.PetEnum.XmasTree;
        }
        Dictionary<string, float> dictio = new Dictionary<string, float>();
        // When any in-game pet is the XmasTree, pinataingame falls from 0.05 to 0.02. The 0.03
        // freed by this goes to magnet, wing and thunder at 0.16 each, so both tables still sum to
        // 1.
        if (jett)
        {
            dictio.Add("bubbleSoulPurple", 0.15f);
            dictio.Add("bubbleSoulRed", 0.15f);
            dictio.Add("magnet", 0.16f);
            dictio.Add("wing", 0.16f);
            dictio.Add("thunder", 0.16f);
            dictio.Add("petBubble", 0.15f);
            dictio.Add("feather", 0.05f);
            dictio.Add("pinataingame", 0.02f);
        }
        else
        {
            dictio.Add("bubbleSoulPurple", 0.15f);
            dictio.Add("bubbleSoulRed", 0.15f);
            dictio.Add("magnet", 0.15f);
            dictio.Add("wing", 0.15f);
            dictio.Add("thunder", 0.15f);
            dictio.Add("petBubble", 0.15f);
            dictio.Add("feather", 0.05f);
            dictio.Add("pinataingame", 0.05f);
        }
        float p = 0;
        float r = UnityEngine.Random.value;
        string result = string.Empty;
        foreach (KeyValuePair<string, float> pair in dictio)
        {
            p = p + pair.Value;
            if(r < p && result == string.Empty){
                result = pair.Key;
            }
        }
        return result;
    }
    
    /// <summary>
    /// The two bubble souls share 0.6 of the roll, and the remaining entries keep their GetAContent
    /// weights.
    /// </summary>
    public static string GetAContentPolymorph()
    {
        Dictionary<string, float> dictio = new Dictionary<string, float>();
        dictio.Add("bubbleSoulPurple", 0.3f);
        dictio.Add("bubbleSoulRed", 0.3f);
        dictio.Add("magnet", 0.1f);
        dictio.Add("thunder", 0.1f);
        dictio.Add("wing", 0.1f);
        dictio.Add("petBubble", 0.05f);
        dictio.Add("feather", 0.03f);
        dictio.Add("pinataingame", 0.02f);
        float p = 0;
        float r = UnityEngine.Random.value;
        string result = string.Empty;
        foreach (KeyValuePair<string, float> pair in dictio)
        {
            p = p + pair.Value;
            if(r < p && result == string.Empty){
                result = pair.Key;
            }
        }
        return result;
    }

    /// <summary>
    /// The pick runs three steps in order: a normal roll, then a 2% chance to force pinataingame,
    /// then, when StoreGeneral.inGame is set, a fresh roll that replaces both.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        res = GetContent();
        if (UnityEngine.Random.value < 0.02f)
        {
            res = "pinataingame";
        }
        if (StoreGeneral.inGame)
        {
            res = GetContent();
        }
    }
    
    public static string GetContent()
    {
        string ret = string.Empty;
        int availableP = PetStats.GetAvailablePets().Length;
        // Pets count as full when three are out, when every available pet is already out, when
        // none is available, or while a pet bubble is present. The flag is read once and holds for
        // the whole loop.
        bool notAvailable = Pet.pets.Count >= 3 || Pet.pets.Count >= availableP || availableP == 0 || PetBubble.present;
        do
        {
            ret = PetStats.GetLucky(-2) ? GetContentNoEnemies() : GetAContent();
        } while (ret == "petBubble" && notAvailable);
        return ret;
    }
    
    public static string GetContentNoEnemies()
    {
        string ret = string.Empty;
        int availableP = PetStats.GetAvailablePets().Length;
        bool notAvailable = Pet.pets.Count >= 3 || Pet.pets.Count >= availableP || availableP == 0 || PetBubble.present;
        do
        {
            ret = GetAContentNoEnemies();
        } while (ret == "petBubble" && notAvailable);
        return ret;
    }

    public static string GetContentPolymorph()
    {
        string ret = string.Empty;
        int availableP = PetStats.GetAvailablePets().Length;
        bool notAvailable = Pet.pets.Count >= 3 || Pet.pets.Count >= availableP || availableP == 0 || PetBubble.present;
        do
        {
            ret = GetAContentPolymorph();
        } while (ret == "petBubble" && notAvailable);
        return ret;
    }

    public void Spawn()
    {
        // The spawned reference and the soul check below both use the content chosen on enable.
        Debug.Log("Box: " + res);
        GameObject obj = PoolMaster.SpawnReference("Entities", res, transform.position, Quaternion.identity);
        if (obj.GetComponent<Entity>() != null)
        {
            // The integer Range excludes its maximum, so the lane index is 0, 1 or 2. Demonsoul
            // and goldensoul are sent to x = 0 instead.
            float newPos = Flow.GetPos(UnityEngine.Random.Range(0, 3));
            if (res == "demonsoul" || res == "goldensoul")
            {
                newPos = 0f;
            }
            obj.GetComponent<Entity>().Carry(new Vector3(newPos, 4.3f, 0));
        }
    }

    public override void CheckCollision()
    {
        if (doCarry)
        {
            return;
        }
        Vector3 closest = ClosestPoint();

        bool pet = false;
        for (int i = 0; i < Pet.pets.Count; i++)
        {
            // A pet touches the box when its rect holds the box's closest point toward that pet,
            // and a single pet is enough.
            pet = pet || Pet.pets[i].GetRect().Contains(ClosestPoint(Pet.pets[i].transform.position));
        }
        if (Control.instance.GetPickRect().Contains(closest) || pet)
        {
            // Spawn reads this box's position, so it runs before the box is despawned.
            Audio.instance.Play(Audio.Clips.Powerup, 1f, 0f);
            Spawn();
            PoolMaster.Despawn(base.gameObject);
        }
    }
}
