/*
 * Runs a pinata minigame and adds a small 2D vector rotation helper used to scatter its loot. Open
 * or Set arms a pinata with a random hit count and rolls star and rune budgets. Hits come from
 * mouse clicks or the Fire buttons. Each hit draws part of the star budget through ChooseItems and
 * spawns pooled items. FinalHit spills the rest and may toss an egg. Items are picked one by one
 * through Pick, or all at once through Collect, which pays the totals into Stats, reveals a pet if
 * there was an egg, and then CheckNext opens the next stocked pinata or closes the panel.
 * LateUpdate refreshes the interface every frame, and Update also drifts decorative background
 * props.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

static public class Vector2Extension
{
    /// <summary>
    /// Rotates counterclockwise by the given degrees with the standard 2D rotation matrix. For
    /// example, (1,0) rotated by 90 gives cos≈0 and sin=1, so the result is about (0,1). Vector2 is
    /// a struct, so the caller's vector is not modified and only the return value changes.
    /// </summary>
    public static Vector2 Rotate(this Vector2 v, float degrees)
    {
        float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
        float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);

        // The original components are copied first because v.x is overwritten before v.y is
        // computed from it.
        float tx = v.x;
        float ty = v.y;
        v.x = (cos * tx) - (sin * ty);
        v.y = (sin * tx) + (cos * ty);
        return v;
    }
}

/// <summary>
/// A single instance is published in the static instance field. Its behaviour follows hits
/// (remaining blows) and currentPinata (true until the final blow).
/// </summary>
public class Pinata : MonoBehaviour
{

    // Static
    const float maxWave = 1f;
    /// <summary>
    /// Cost of one pinata in feathers.
    /// </summary>
    public const int price = 5;

    // Constant
    const float min = 0.25f;
    const float max = 1f;

    const int minFeathers = 1;
    const int maxFeathers = 3;

    // Reference
    public static bool entry = false;

    public Camera cam;
    public GameObject[] items;
    public GameObject feather;
    public GameObject eggObj;
    public GameObject waveObj;
    public GameObject cursor;
    /// <summary>
    /// Index 0 is the resting face and index 1 is shown while facetime is positive after a hit.
    /// </summary>
    public Sprite[] faces;

    /// <summary>
    /// One colour is picked at random to tint each tossed egg.
    /// </summary>
    public Color[] eggColors;

    public GameObject fx;
    /// <summary>
    /// fx2 is spawned from the pool at the pointer on every mouse press, in LateUpdate.
    /// </summary>
    public GameObject fx2;

    /// <summary>
    /// ifc is the root that the total_soul, total_feather, collect_button and pet interface lookups
    /// start from.
    /// </summary>
    public GameObject ifc;

    /// <summary>
    /// Remaining blows. At zero the pinata is hidden and further hits do nothing.
    /// </summary>
    private int hits;


    /// <summary>
    /// Restored by GraphicSet so that every new pinata starts where the first one hung.
    /// </summary>
    private Vector3 initialPos;

    //Interface
    private GameObject buyPinataButton;
    private GameObject openPinataButton;
    private GameObject backButton;
    private GameObject pinataVeil;

    //
    private float cdHit = 0f;
    /// <summary>
    /// Where the picked egg was, which is also where the expanding wave object is placed.
    /// </summary>
    private Vector3 epicenter;
    /// <summary>
    /// Scene positions of the seven fleco children of the parent, captured in Start so GraphicSet
    /// can put them back.
    /// </summary>
    private Vector3[] posFlecos;

    /// <summary>
    /// True while a pinata is hanging unbroken. FinalHit sets it false, which enables collecting,
    /// the drag cursor and the cooldown countdown.
    /// </summary>
    private bool currentPinata = true;

    Text m_souls;
    Text m_feathers;
    Button m_collect;
    Image m_fotofade;
    Text m_pinatasLeft;

    Transform m_share;
    Transform m_bcontinue;

    /// <summary>
    /// Captured the first time the pet property is read, and used as the base of the bobbing
    /// offset.
    /// </summary>
    Vector3 petpos;
    Transform m_pet;
    GameObject petZone;

    /// <summary>
    /// Once true, the pulse animation moves from the share button to the continue button and the
    /// rune marker is hidden.
    /// </summary>
    bool madeShare = false;

    bool showingPet = false;
    bool gotEgg = false; // Got a pet in the pinata

    int starsLeft; //This are pre stocked, for counting while opening the piñata
    /// <summary>
    /// Initial star budget of the current pinata, used to size each non-final hit's payout, while
    /// starsLeft shrinks.
    /// </summary>
    int selStars;
    /// <summary>
    /// Feathers this pinata may still pay. ChooseItems grants one feather per requested feather
    /// only while this is above zero.
    /// </summary>
    int runesLeft;

    /// <summary>
    /// The total and realTotal pairs are incremented together in ChooseItems. Only the realTotal
    /// values are shown and paid out by Collect.
    /// </summary>
    int totalSouls;
    int totalFeathers;
    int realTotalSouls;
    int realTotalFeathers;
    /// <summary>
    /// Index of the pet inside the tossed egg, or -1 when there is none.
    /// </summary>
    int egg = -1;
    /// <summary>
    /// Set when the opened egg held a pet not owned before. It shows the rune marker on the share
    /// button and is passed to the share call.
    /// </summary>
    bool giveRune = false;
    /// <summary>
    /// Frames left before the drag cursor is hidden. It is refreshed to 3 while the button is held.
    /// </summary>
    int cdCursor = 0;

    float picksoundCD;
    /// <summary>
    /// Seconds left on the hit face.
    /// </summary>
    float facetime = 0;

    int maxHits = 3;


    /// <summary>
    /// Set when GoPetSection had to close the home screen to show the pet section.
    /// </summary>
    public static bool dailyHome = false;

    public static Pinata instance = null;
    bool newEgg = false;

    public static PrefInt m_seenVideo;
    /// <summary>
    /// External flag that raises the egg chance in the next FinalHit. FinalHit clears it.
    /// </summary>
    public static bool firstpinata = false;

    bool firstPinataEver;
    bool firstVideo;

    // prop movement
    public Sprite[] meemoProps;
    List<GameObject> meemoInstances;  // Keep track of instantiated GameObjects
    List<float> speeds;  // Keep track of speeds for each GameObject
    Transform bc1, bc2;  // Boundary colliders
    Transform shine;

    /// <summary>
    /// -1 marks the very first Update, which seeds a batch of props. After that it is the countdown
    /// in seconds to the next prop.
    /// </summary>
    float tim = -1;
    /// <summary>
    /// Set to 1 by Set, and counted down in Update only after the final blow. Pick ignores items
    /// until it drops to zero, so loot can't be grabbed during the first second of the burst.
    /// </summary>
    float cooldownEndPinata;

    /// <summary>
    /// Seconds left on the egg shockwave. Negative means no wave is showing.
    /// </summary>
    float wave = -1; 

    /// <summary>
    /// Caches the fleco positions, publishes this instance and starts with the pinata hidden,
    /// kinematic and without colliders. hits is 0 here unless Set already ran, so the branch below
    /// resets the body, and SetGraphic hides it again. currentPinata becomes false when no pinata
    /// is armed.
    /// </summary>
    void Start()
    {
        posFlecos = new Vector3[7];
        for (int i = 0; i < 7; i++)
        {
            posFlecos[i] = transform.parent.Find("fleco"+ i).position;
        }

        instance = this;

        initialPos = transform.position;

        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<PolygonCollider2D>().enabled = false;
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<LineRenderer>().enabled = false;

        SetGraphic();


        if (hits != -1)
        {
            GraphicSet();

            currentPinata = (hits == 0) ? false : true;
            // Counts as collected only when no loot items and no unopened egg remain.
            collected = (PinataItem.activeItems == 0 && !gotEgg);
        }

    }

    /// <summary>
    /// Visibility of the body, rope line, face and all seven flecos follows hits &gt; 0, so the
    /// final blow makes the whole pinata vanish while its loot stays.
    /// </summary>
    void SetGraphic()
    {
        GetComponent<SpriteRenderer>().enabled = hits > 0;
        GetComponent<LineRenderer>().enabled = hits > 0;
        GameObject face = transform.Find("face").gameObject;
        face.GetComponent<SpriteRenderer>().enabled = hits > 0;
        for (int i = 0; i < 7; i++)
        {
            transform.parent.Find("fleco" + i).GetComponent<SpriteRenderer>().enabled = hits > 0;
        }
    }

    /// <summary>
    /// Unity calls this when the pointer presses on this object's collider. The screen point is
    /// projected onto the z = 0 plane to find the world click point. The body is pushed away from
    /// that point, with 5000 on the final blow and 1000 otherwise. Then the payout runs through Hit
    /// or FinalHit. Clearing collected makes the next Collect or CheckNext pay out.
    /// </summary>
    void OnMouseDown()
    {
        if (hits <= 0)
            return;

        hits--;
        Audio.instance.Play(Audio.Clips.PinataHit, 1f, 0f);

        SetGraphic();

        Ray r = cam.ScreenPointToRay(Input.mousePosition);
        Plane plane = new Plane(Vector3.forward, Vector3.zero);
        float d = 0;
        plane.Raycast(r, out d);

        // The circle collider is dropped on the last blow so the pinata cannot be clicked again.
        GetComponent<CircleCollider2D>().enabled = (hits > 0);
        GetComponent<Rigidbody2D>().AddForceAtPosition(((transform.position - r.GetPoint(d)).normalized) * ((hits <= 0) ? 5000 : 1000), r.GetPoint(d));

        cdHit = 0.5f;

        if (hits <= 0)
        {
            FinalHit();
        }
        else
        {
            Hit(r.GetPoint(d));
        }

        collected = false;
    }

    /// <summary>
    /// Only reveals the confirmation button. Nothing is charged until Confirm.
    /// </summary>
    public void Buy()
    {
        
        if (Stats.feathers >= 5)
        {
            StoreGeneral.instance.pinata_C.transform.Find("confirm_button").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Charges 5 feathers for one stocked pinata and counts it in MissionManagement.extraPinatas.
    /// The confirm button is hidden whether or not the purchase went through.
    /// </summary>
    public void Confirm()
    {
        if (Stats.feathers >= 5)
        {
            Audio.instance.Play(Audio.Clips.ButtonBuy, 1f, 0f);
            Stats.AddFeathers(-5);
            Stats.AddPinata(1);
            MissionManagement.extraPinatas++;
           
        }

        StoreGeneral.instance.pinata_C.transform.Find("confirm_button").gameObject.SetActive(false);
    
    }

    /// <summary>
    /// Consumes one stocked pinata and arms it. It does nothing when the stock is zero.
    /// </summary>
    public void Open()
    {
        if (Stats.pinatas > 0)
        {
            Audio.instance.Play(Audio.Clips.Button, 1f, 0f);
            Stats.AddPinata(-1);
            Set();
        }
    }

    /// <summary>
    /// Restores the body to a fresh dynamic state: physics and colliders on, velocity and spin
    /// zeroed, position, rotation and fleco positions reset. SetGraphic runs last and reads hits,
    /// so this must follow the assignment of hits in Set for the pinata to become visible.
    /// </summary>
    void GraphicSet()
    {
        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<PolygonCollider2D>().enabled = true;
        GetComponent<CircleCollider2D>().enabled = true;
        GetComponent<LineRenderer>().enabled = true;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetComponent<Rigidbody2D>().angularVelocity = 0;
        transform.position = initialPos;
        transform.rotation = Quaternion.identity;
        for (int i = 0; i < 7; i++)
        {
            GameObject g = transform.parent.Find("fleco" + i).gameObject;
            g.transform.position = posFlecos[i];
            g.transform.rotation = Quaternion.identity;
            g.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        SetGraphic();
    }

    public void Set()
    {
        // The integer Range excludes its maximum, so a pinata takes 3, 4 or 5 blows.
        hits = Random.Range(3, 6);
        maxHits = hits;
        GraphicSet();
        runesLeft = GetRandomRunes();
        starsLeft = GetRandomStars();
        selStars = starsLeft;

        gotEgg = false;

        egg = -1;

        totalSouls = 0;
        totalFeathers = 0;
        realTotalSouls = 0;
        realTotalFeathers = 0;

        currentPinata = true;

        // Starts the one-second pick lockout that Update counts down after the break.
        cooldownEndPinata = 1;

        SetInterface();
    }

    /// <summary>
    /// Random.value lies in [0,1]. Below 0.05 gives 3 runes (5%), up to 0.15 gives 2 (10%), up to
    /// 0.3 gives 1 (15%), and the remaining 70% give none. For example, 0.1 yields 2.
    /// </summary>
    int GetRandomRunes()
    {
        float chance = Random.value;
        int result = 0;
        if (chance < 0.05f)
            result = 3;
        else if (chance < 0.15f)
            result = 2;
        else if (chance < 0.3f)
            result = 1;
        return result;
    }

    /// <summary>
    /// Bands on Random.value: 5% give 2500 stars, 10% give 1500, 15% give 1000, 20% give 500, and
    /// the remaining 50% give 250. For example, 0.4 falls in the 0.3 to 0.5 band and yields 500.
    /// </summary>
    int GetRandomStars()
    {
        float chance = Random.value;
        int result = 250; //  Default
        if (chance < 0.05f)
            result = 2500;
        else if (chance < 0.15f)
            result = 1500;
        else if (chance < 0.3f)
            result = 1000;
        else if (chance < 0.5f)
            result = 500;
        return result;
    }

    /// <summary>
    /// Looked up under ifc on first access and cached in m_souls. The same lazy pattern is used by
    /// the properties below.
    /// </summary>
    Text souls
    {
        get
        {
            if (m_souls == null)
            {
                m_souls = ifc.transform.Find("total_soul/text").GetComponent<Text>();
            }

            return m_souls;
        }
        set
        {

        }
    }

    Text feathers
    {
        get
        {
            if (m_feathers == null)
            {
                m_feathers = ifc.transform.Find("total_feather/text").GetComponent<Text>();
            }

            return m_feathers;
        }
        set
        {

        }
    }

    Button collect
    {
        get
        {
            if (m_collect == null)
            {
                m_collect = ifc.transform.Find("collect_button").GetComponent<Button>();
            }

            return m_collect;
        }
        set
        {

        }
    }

    /// <summary>
    /// Unlike the ifc lookups, this and pinatasLeft are found under the parent's "Canvas 1".
    /// </summary>
    Image fotofade
    {
        get
        {
            if (m_fotofade == null)
            {
                m_fotofade = transform.parent.Find("Canvas 1/fotofade").GetComponent<Image>();
            }

            return m_fotofade;
        }
        set
        {

        }
    }

    Text pinatasLeft
    {
        get
        {
            if (m_pinatasLeft == null)
            {
                m_pinatasLeft = transform.parent.Find("Canvas 1/pinata/text").GetComponent<Text>();
            }

            return m_pinatasLeft;
        }
        set
        {

        }
    }


    Transform share
    {
        get
        {
            if (m_share == null)
            {
                m_share =ifc.transform.Find("pet/share_button");
            }

            return m_share;
        }
        set
        {

        }
    }

    Transform bcontinue
    {
        get
        {
            if (m_bcontinue == null)
            {
                m_bcontinue = ifc.transform.Find("pet/next_button");
            }

            return m_bcontinue;
        }
        set
        {

        }
    }

    /// <summary>
    /// The first access also records petpos, so the bobbing in SetInterface is relative to the pet
    /// image's scene position.
    /// </summary>
    Transform pet
    {
        get
        {
            if (m_pet == null)
            {
                m_pet = transform.parent.Find("Canvas 1/pet/pet");
                petpos = m_pet.transform.localPosition;
            }

            return m_pet;
        }
        set
        {

        }
    }

    /// <summary>
    /// Runs every LateUpdate and after FinalHit. Collect is clickable only between the break and
    /// the payout. The pinata counter hides when the stock is empty or the pet is shown.
    /// </summary>
    void SetInterface()
    {
        // Text
        souls.text = realTotalSouls.ToString();
        feathers.text = realTotalFeathers.ToString();

        collect.interactable = (!currentPinata && !collected);
        pinatasLeft.text = Stats.pinatas.ToString();
        pinatasLeft.transform.parent.gameObject.SetActive(Stats.pinatas > 0 && !showingPet);

        if (madeShare)
        {	
            share.localScale = Vector3.one;
        }
        else
			share.localScale = Vector3.one * (Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2f, 1f)));

		if (madeShare)
		{
			bcontinue.localScale = Vector3.one * (Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2f, 1f)));
		}
		else
			bcontinue.localScale = Vector3.one;

		// The rune marker shows only for a newly found pet that has not been shared yet.
		share.GetChild(1).gameObject.SetActive(giveRune && !madeShare);
        // The pet image bobs up to 20 units above and below petpos, with a period of 2π seconds.
        pet.transform.localPosition = petpos + (Vector3.up * Mathf.Sin(Time.timeSinceLevelLoad * 1) * 20);
    }

    /// <summary>
    /// Marks the pet as shared, which stops the share pulse, starts the continue pulse and hides
    /// the rune marker.
    /// </summary>
    public void DoneShare()
    {
        madeShare = true;

        ifc.transform.Find("pet/share_button/rune").gameObject.SetActive(false);
    }

    /// <summary>
    /// Switches between the pet reveal and the loot totals. The prize sound plays only on the
    /// transition into the reveal. The name comes from localized text 194 with {0} replaced by the
    /// pet name. The shine and the new-pet badge appear only for a newly acquired pet. Each time
    /// the reveal opens, madeShare is reset.
    /// </summary>
    private void SetPetZone(bool _mode)
    {
        if (_mode && !showingPet)
        {
            Audio.instance.Play(Audio.Clips.Prize, 1f, 0f);
        }


        showingPet = _mode;
        StoreGeneral.instance.SetConfetti(_mode);

        if (_mode)
        {
            transform.parent.Find("Canvas 1/pet/petname").GetComponent<Text>().text = Localization.GetText(194).Replace("{0}", PetStats.GetName(egg));
            transform.parent.Find("Canvas 1/pet/pet").GetComponent<Image>().sprite = StoreGeneral.instance.pets[egg];
            transform.parent.Find("Canvas 1/pet/shine").gameObject.SetActive(newEgg);
            transform.parent.Find("Canvas 1/pet/newPet").gameObject.SetActive(newEgg);
            madeShare = false;
        }

        ifc.transform.Find("pet").gameObject.SetActive(_mode);
        transform.parent.Find("Canvas 1/pet").gameObject.SetActive(_mode);

        souls.transform.parent.gameObject.SetActive(!_mode);
        feathers.transform.parent.gameObject.SetActive(!_mode);
        collect.gameObject.SetActive(!_mode);

        ifc.transform.Find("pet/share_button/rune").gameObject.SetActive(giveRune);
    }

    /// <summary>
    /// The panel must close first, because CheckNext returns early while showingPet is set.
    /// </summary>
    public void Continue()
    {
        SetPetZone(false);
        CheckNext();
    }

    public void Share()
    {
        // The reward is requested only on the first share of a newly found pet.
        SocialSins.instance.PetPic(!madeShare && giveRune, lastEgg, true, gameObject);
    }

    /// <summary>
    /// Pet index of the most recently opened egg, or -1 when the last collect had no egg. Share and
    /// GoPetSection use it.
    /// </summary>
    int lastEgg = -1;



    /// <summary>
    /// Per-frame bookkeeping. Child 1 mirrors whether a video counter is pending. The photo fade
    /// copies the share overlay colour. The drag cursor is hidden three frames after release. A
    /// pending entry request closes the pet panel and advances, and CheckNext clears it.
    /// </summary>
    void LateUpdate()
    {
        bool seenvid = seenVideo;
        if (transform.GetChild(1).gameObject.activeSelf != seenvid)
        {
            transform.GetChild(1).gameObject.SetActive(seenvid);
        }

        fotofade.color = SocialSins.instance.fotofadetex.color;

        if (cdCursor > 0)
        {
            cdCursor--;
            if (cdCursor == 0)
            {
                cursor.gameObject.SetActive(false);
            }
        }

        if (entry)
        {
            SetPetZone(false);
            CheckNext();
        }

        // Gravity follows the device tilt with a fixed magnitude of 9.8. Unity returns a zero
        // vector when normalizing a near-zero acceleration, which leaves gravity at zero.
        Physics2D.gravity = Input.acceleration.normalized * 9.8f;

        // Only the rope's second point is moved, to one unit along the pinata's up axis.
        GetComponent<LineRenderer>().SetPosition(1, transform.position + transform.up);

        cdHit -= Time.deltaTime;

        Ray r = cam.ScreenPointToRay(Input.mousePosition);
        Plane plane = new Plane(Vector3.forward, Vector3.zero);
        float d = 0;
        plane.Raycast(r, out d);
        Vector3 point = r.GetPoint(d);
        if (Input.GetMouseButtonDown(0))
        {
			PoolMaster.Spawn("Entities", fx2.name, point, Quaternion.identity);
        }

        // The drag cursor only appears once the pinata is broken, when loot is on screen.
        if (Input.GetMouseButton(0) && !currentPinata)
        {
            cursor.transform.position = point;
            cursor.SetActive(true);
            cdCursor = 3;
        }


        SetInterface();

        if (picksoundCD >= 0)
        {
            picksoundCD -= Time.deltaTime;
        }
    }

    // We tells pinata we pick an item
    public void Pick(PinataItem _item)
    {

        // Items touched during the lockout after the break stay in play.
        if (cooldownEndPinata > 0)
        {
            return;
        }

        int prevact = PinataItem.activeItems;
        int f = 0;
        int s = 0;

        // Egg
        if (_item.egg)
        {
            // The egg is a plain instance made by FinalHit, so it is destroyed rather than
            // despawned. Picking it starts a one-second shockwave at its position.
            Destroy(_item.gameObject);
			wave = 1;
            epicenter = _item.transform.position;
            waveObj.transform.position = epicenter;
            
        }
        else
        {
            // Sort item
            PinataItem item = _item;
            if (item.feather)
            {
                f += item.value;
            }
            else
            {
                s += item.value;
            }
            PoolMaster.Despawn(_item.gameObject);
        }
        // The egg also counts in activeItems. Picking the last item, egg included, triggers
        // Collect automatically.
        PinataItem.activeItems--;
        Stats.vSouls += s;
        Stats.vFeathers += f;
        if (PinataItem.activeItems != prevact)
        {
            if (PinataItem.activeItems == 0)
            {
				Collect();
            }
        }
    }

    /// <summary>
    /// Pays out one non-final blow. Right after the first blow, hits equals maxHits - 1, and
    /// Stats.AddPinata(0) is called then. Items scatter within 2 units of the hit point and fly
    /// within ±60° of the direction from the centre toward it.
    /// </summary>
    void Hit(Vector3 _position)
    {

        if (hits == maxHits - 1)
        {
            Stats.AddPinata(0);
        }

        facetime = 0.25f;

        Vector2 dir = (transform.position - _position).normalized * -1;
        // The payout is selStars divided by a random value in [maxHits, 2·maxHits], so no single
        // blow takes more than a maxHits share. For example, 1000 stars, 4 blows and a draw of 6.0
        // give floor(166.7) = 166. The remainder waits for FinalHit.
        int stars = Mathf.FloorToInt((selStars / (Random.Range((float)(maxHits), (maxHits) * 2))));
        // A 5% chance to ask for one feather, granted only while runesLeft lasts.
        int feathers = Random.Range(0f, 1f) < 0.05f ? 1 : 0;
        GameObject[] gameObjects = ChooseItems(stars, feathers);

        foreach (GameObject item in gameObjects)
        {
			GameObject g = PoolMaster.SpawnReference("Entities", item.name, _position + (Vector3)Random.insideUnitCircle * 2f, Quaternion.Euler(0, 0, Random.Range(0f, 360f)));
			g.GetComponent<Rigidbody2D>().velocity = dir.Rotate(Random.Range(-60f, 60f)) * (Random.Range(5f, 10f));

            PinataItem.activeItems++;
        }
    }

    GameObject[] ChooseItemsSafe(int _value, int _feathers)
    {
        List<GameObject> golist = new List<GameObject>();

        int tmpval = _value;
        while (_feathers > 0)
        {
            _feathers--;
            golist.Add(feather);
        }
        while (tmpval > 0)
        {
            int i = Random.Range(0, items.Length);
            if (items[i].GetComponent<PinataItem>().value <= tmpval)
            {
                golist.Add(items[i]);
                tmpval -= items[i].GetComponent<PinataItem>().value;
            }
        }

        return golist.ToArray();
    }

    /// <summary>
    /// Converts a star amount into item prefabs. The request is clamped to starsLeft and deducted,
    /// feathers are limited by runesLeft, and the totals are credited here at spawn time. That is
    /// why Collect pays for items never picked up. The breakdown repeatedly draws a random prefab
    /// and keeps it only if its value fits the remainder. For example, with 300 left, a 100 prefab
    /// is kept and leaves 200, while a larger one is redrawn.
    /// </summary>
    GameObject[] ChooseItems(int _value, int _feathers)
    {
        List<GameObject> golist = new List<GameObject>();

        int tmpval = _value;

        if (tmpval > starsLeft)
        {
            tmpval = starsLeft;
        }
        starsLeft -= tmpval;

        int localF = 0;
        while (runesLeft > 0 && _feathers > 0)
        {
            localF++;
            runesLeft--;
            _feathers--;
            golist.Add(feather);
        }

        totalSouls += tmpval;
        realTotalSouls += tmpval;
        totalFeathers += localF;
        realTotalFeathers += localF;

        while (tmpval > 0)
        {
            int i = Random.Range(0, items.Length);
            if (items[i].GetComponent<PinataItem>().value <= tmpval)
            {
                golist.Add(items[i]);
                tmpval -= items[i].GetComponent<PinataItem>().value;
            }
        }

        return golist.ToArray();
    }

    /// <summary>
    /// Leaves the pinata screen for the pet collection and announces lastEgg. If the home screen is
    /// open, it is closed and dailyHome records that.
    /// </summary>
    public void GoPetSection()
    {
        Audio.instance.Play(Audio.Clips.Button, 1f, 0f);
        StoreGeneral.instance.SetConfetti(false);
        PetStats.announcePet = lastEgg;
        StoreGeneral.instance.pinata_C.Hide();
        StoreGeneral.instance.meemos_C.Show();

        if (StoreGeneral.instance.home.isActiveAndEnabled)
        {
            StoreGeneral.instance.home.Hide();
            StoreGeneral.instance.SetVeil(false);

            dailyHome = true;
        }
    }

    /// <summary>
    /// PetAvailable is checked before OpenEgg registers the pet, so newEgg is true only for a pet
    /// not owned before. Only then are the announcement, rating and login flags raised and the
    /// share rune offered.
    /// </summary>
    void CollectEgg()
    {
        if (gotEgg)
        {
            newEgg = !PetStats.PetAvailable(egg);
            gotEgg = false;
            giveRune = newEgg;
            if (newEgg)
            {
                PetStats.announcePetNew = true;
                PetStats.announcePet = egg;
                Results.didGetPet = true;
                RateMePopup.newPet = true;
                Results.gdoRate = true;
                AskLoginPopup.StackMiimo();
            }

            SetPetZone(true);
            PetStats.OpenEgg(egg);
            lastEgg = egg;
            egg = -1;
        }
        else
            lastEgg = -1;
    }

    public void CollectButton()
    {
        if (!currentPinata)
        {
            Audio.instance.Play(Audio.Clips.Button, 1f, 0f);
            Audio.instance.Play(Audio.Clips.Prize, 1f, 0f);
            Collect();
        }
    }

    /// <summary>
    /// Starts true. A blow clears it, and Collect sets it again.
    /// </summary>
    bool collected = true;
    /// <summary>
    /// Acts only once the pinata is broken. It despawns leftover loot, resets the shared item
    /// counter and pays the accumulated totals. Zeroing the totals makes a repeated call pay
    /// nothing. With an egg, CheckNext is deferred to Continue, because the pet panel opens
    /// instead.
    /// </summary>
    public void Collect()
    {
        if (!currentPinata)
        {
            foreach (PinataItem item in PinataItem.items)
            {
                if (item != null && item.isActiveAndEnabled)
                {
                    PoolMaster.Despawn(item.gameObject);
                }
            }
            PinataItem.items.Clear();
            PinataItem.activeItems = 0;
            
            Stats.AddSouls(realTotalSouls);
            Stats.AddFeathers(realTotalFeathers);
            collected = true;
            totalSouls = 0;
            realTotalSouls = 0;
            totalFeathers = 0;
            realTotalFeathers = 0;
            bool nextp = true;
            if (gotEgg)
            {
                nextp = false;
                CollectEgg();
            }
            if (hits <= 0)
            {
                GetComponent<LineRenderer>().enabled = false;
                GetComponent<SpriteRenderer>().enabled = false;
            }
            if (nextp)
            {
                CheckNext();
            }
        }
    }

    /// <summary>
    /// Advances after a pinata. It waits while the pet panel is open and pays out anything still
    /// uncollected. With stock left, it opens the next pinata immediately. Otherwise it hides the
    /// panel and either returns to home with a daily reward check, when pinata_C.except is set, or
    /// runs the rating check.
    /// </summary>
    public void CheckNext()
    {
        if (showingPet)
        {
            return;
        }

        if (!collected)
        {
            Collect();
        }

        if (Stats.pinatas == 0)
        {
            StoreGeneral.instance.pinata_C.Hide();

            //---------------------------------------------
            if (StoreGeneral.instance.pinata_C.except)
            {
                StoreGeneral.instance.SetVeil(false);
                
                StoreGeneral.instance.pinata_C.except = false;

                StoreGeneral.instance.home.Show();
                DailyReward.Check();
            }
            else
                RateMePopup.Check();
            //---------------------------------------------
        }
        else
        {
            Open();
        }
        entry = false;
    }

    // Video seen
    public static bool seenVideo
    {
        get
        {
            if (m_seenVideo == null)
            {
                m_seenVideo = SaveCentral.GetPref("seenVideosP") as PrefInt;
            }

            return (m_seenVideo.content > 0);
        }
        set
        {
            if (m_seenVideo == null)
            {
                m_seenVideo = SaveCentral.GetPref("seenVideosP") as PrefInt;
            }

            if (value)
            {
                m_seenVideo.SetValue(m_seenVideo.content + 1);
            }
            else
            {
                m_seenVideo.SetValue(Mathf.Clamp(m_seenVideo.content - 1, 0, int.MaxValue));
            }
        }
    }
       

    /// <summary>
    /// Spills all remaining stars and every remaining rune from the centre at speed 10 to 15 in
    /// random directions. It then rolls for an egg and marks the pinata broken.
    /// </summary>
    void FinalHit()
    {
        Achievements.StackInst(1, MissionManagement.Values.OpenPinatas, false);

       

        int stars = starsLeft;
        GameObject[] gameObjects = ChooseItems(stars, runesLeft);
       
        foreach (GameObject item in gameObjects)
        {
            GameObject g = PoolMaster.SpawnReference("Entities", item.name, transform.position + (Vector3)Random.insideUnitCircle * 2f, Quaternion.Euler(0, 0, Random.Range(0f, 360f)));
            g.GetComponent<Rigidbody2D>().velocity = (Quaternion.Euler(0f, 0f, Random.Range(0f, 360f))) * Vector3.up * (Random.Range(10f, 15f));

            PinataItem.activeItems++;
        }

        // EggToss
        float neggchance = 0.2f;
        if (firstpinata)
        {
            if (seenVideo)
            {
                neggchance = 0.3f;
                if (firstPinataEver)
                {
                    SaveCentral.SetInt("firstPinataPopup", 1);
                    neggchance = 1f;
                }
                if (firstVideo)
                {
                    SaveCentral.SetInt("firstPinataVideo", 1);
                    
                    neggchance = 1f;
                }
            }
            else
            {

                if (firstPinataEver)
                {
                    SaveCentral.SetInt("firstPinataPopup", 1);
                    
                    neggchance = 1f;
                }
            }
        }
        else
        {
            if (seenVideo)
            {
                neggchance = 0.3f;
            }
        }

        firstpinata = false;
        firstPinataEver = false;
        // Each final blow consumes one watched video from the counter.
        seenVideo = false;


        if (Random.value < neggchance)
        {
            gotEgg = true;
            egg = PetStats.GetPinataPet();
            GameObject g = Instantiate(eggObj, transform.position, Quaternion.identity) as GameObject;
            g.GetComponent<SpriteRenderer>().color = eggColors[Random.Range(0, eggColors.Length)];
            // The egg is counted as an active item, so the automatic collect in Pick waits until
            // it is picked too.
            PinataItem.activeItems++;
        }
        currentPinata = false;
        SetInterface();
    }

	/// <summary>
	/// Fire1 and Fire3 mirror OnMouseDown, using a random point within 1.5 units of the centre.
	/// Once no blows are left, the same buttons collect the loot or continue from the pet panel.
	/// </summary>
	void Update()
    {
        if (!currentPinata)
        {
            cooldownEndPinata -= Time.deltaTime;
        }
        if (Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire3"))
        {
            if (hits > 0)
            {
                hits--;
                Audio.instance.Play(Audio.Clips.PinataHit, 1f, 0f);
                SetGraphic();

                GetComponent<CircleCollider2D>().enabled = (hits > 0);



                if (currentPinata)
                {
                    Vector3 point = transform.position + (Vector3)Random.insideUnitCircle * 1.5f;
                    if (hits <= 0)
                    {
                        FinalHit();
                    }
                    else
                    {
                        Hit(point);
                    }
                    GetComponent<Rigidbody2D>().AddForceAtPosition(((transform.position - point).normalized) * ((hits <= 0) ? 5000 : 1000), point);


                    collected = false;
                }
            }
            else
            {
                if (!collected)
                {
                    Collect();
                }
                else
                {
                    if (showingPet)
                    {
                        Continue();
                    }
                }
            }
        }

        if (shine == null)
        {
            shine = transform.parent.Find("Canvas 1/pet/shine");
        }
        if (shine.gameObject.activeSelf)
        {
            // The shine spins at 15 degrees per second while visible.
            shine.Rotate(new Vector3(0f, 0f, Time.deltaTime * 15));
        }



       

        // On the first frame, props are seeded at random x positions across the play area. tim is
        // then already below zero, so one more prop spawns right away and the countdown becomes 2
        // to 20 seconds.
        if (tim == -1f)
        {
            for (int i = 0; i < Random.Range(2, 6); i++)
            {
                MakeInstance(true);
            }
        }

        tim -= Time.deltaTime;

        

        if (tim <= 0f)
        {
            MakeInstance();
            tim = Random.Range(2f, 20f);
        }

        if (meemoInstances.Count > 0)
        {
            // Iterating backwards lets RemoveAt run without skipping entries and keeps speeds
            // aligned with meemoInstances by index. Props leaving the bc1 to bc2 x range are
            // destroyed.
            for (int j = meemoInstances.Count - 1; j >= 0; j--)
            {
                GameObject go = meemoInstances[j];
                go.transform.position += Vector3.right * Time.deltaTime * speeds[j] * min;

                if (go.transform.position.x < bc1.position.x || go.transform.position.x > bc2.position.x)
                {
                    meemoInstances.RemoveAt(j);
                    speeds.RemoveAt(j);
                    Destroy(go);
                }
            }
        }

        if (!currentPinata && !collected)
        {
            ifc.transform.Find("collect_button").transform.localScale = Vector3.one * (Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 1.5f, 1f)));
        }
        else if (ifc.transform.Find("collect_button").transform.localScale != Vector3.one)
            ifc.transform.Find("collect_button").transform.localScale = Vector3.one;

        if (facetime > 0)
        {
            facetime -= Time.deltaTime;
            // The face switches back to sprite 0 on the frame facetime runs out.
            transform.Find("face").GetComponent<SpriteRenderer>().sprite = faces[(facetime > 0) ? 1 : 0];
        }

        if (wave > 0)
        {
            wave -= Time.deltaTime;
        }

        // The wave grows from 0 to 40 as wave runs from 1 down to 0. For example, wave 0.25 gives
        // 40·(1 - 0.25) = 30.
        float s = 40 * (1 - Mathf.Clamp(wave, 0f, maxWave) / maxWave);
        if (wave < 0)
        {
            s = 0;
            waveObj.gameObject.SetActive(false);
        }
        else
            waveObj.gameObject.SetActive(true);
        waveObj.transform.localScale = s * Vector3.one;
    }
    /// <summary>
    /// Creates one background prop. zDepth picks its layer. Near props (zDepth 0) get scale 1.5 and
    /// sorting order 100, and far ones (zDepth 1) get scale 0.5 and order 0. Speed equals scale, so
    /// nearer props drift faster. For example, zDepth 0.5 gives scale 1, order 50 and a speed of
    /// 0.25 units per second after the min factor. Props start at bc1's x unless rand is set.
    /// </summary>
    void MakeInstance(bool rand = false)
    {
        bool left = true;
        GameObject go = new GameObject();
        float zDepth = Random.value;
        float x_pos = left ? bc1.position.x : bc2.position.x;

        if (rand)
        {
            x_pos = Random.Range(bc1.transform.position.x, bc2.transform.position.x);
        }

        go.transform.position = new Vector3(x_pos, Random.Range(bc1.position.y, bc2.position.y), bc1.position.z);

        go.AddComponent<SpriteRenderer>().sprite = meemoProps[Random.Range(0, meemoProps.Length)];
        go.GetComponent<SpriteRenderer>().sortingLayerName = "Background";
        go.GetComponent<SpriteRenderer>().sortingOrder = Mathf.RoundToInt((1f - zDepth) * 100f);

        float scale = Mathf.Lerp(1.5f, 0.5f, zDepth);

        go.transform.localScale = new Vector3(scale, scale, scale);
        go.transform.parent = this.transform.parent;
        meemoInstances.Add(go);
        speeds.Add(scale * (left ? 1f : -1f));
    }

    /// <summary>
    /// Boundaries and lists are set up here because Update uses them from its first frame.
    /// </summary>
    void Awake()
    {
        bc1 = transform.parent.Find("bc1");
        bc2 = transform.parent.Find("bc2");

        meemoInstances = new List<GameObject>();
        speeds = new List<float>();
    }

    /// <summary>
    /// Re-read on every enable. The guaranteed-egg flags are on only while the stored values equal
    /// 15 and 16. FinalHit overwrites them with 1, so each guarantee fires once.
    /// </summary>
    void OnEnable()
    {
        firstPinataEver = (SaveCentral.GetInt("firstPinataPopup") == 15);
        firstVideo = (SaveCentral.GetInt("firstPinataVideo") == 16);

    }

}
