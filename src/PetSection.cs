/*
 * Drives a horizontally scrolling carousel of store entries. Make builds one world-space sprite
 * object per value in the order list. Update moves a fractional position through that list, either
 * by dragging or by a fling that slows down, and Refresh places every object relative to that
 * position while growing the entry nearest to it. Non-negative values are pet ids into
 * StoreGeneral.instance.pets, and negative values are special slots: -1, two bundle offers and
 * three rune offers. PickPet equips the centred entry when allowed, and UpdateLabel rebuilds the
 * info label whenever that entry changes; the button handlers near the end then act on it through
 * realIndex, so OnEnable and Make must have set up order and currentPos first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;
using System.Text;
using UnityEngine.EventSystems;
public class PetSection : Section
{
    /// <summary>
    /// Shared y coordinate of every entry. Refresh also uses it as the z of the centred entry, so
    /// that entry sits at a different depth from its neighbours.
    /// </summary>
    const float height = -0.4f;
    /// <summary>
    /// World-unit distance between neighbouring entries, so one unit of currentPos equals sep units
    /// of travel on screen. Update divides drag distance by it to turn pointer movement into entry
    /// steps.
    /// </summary>
    const float sep = 1.5f;
    const float maxTime = 25;//time between new messages
    const float limitSpeed = 4;//message stops here

    public Sprite[] icons;
    public Sprite excl;
    public Sprite twitter;
    public Sprite facebook;
    public Sprite voidMeemo;
    public Sprite rune;



    public GameObject shine;
    public GameObject infoButton;
    public Material greyscaleMaterial;
    public Material greyscaleMaterialSprite;
    /// <summary>
    /// Label background material captured on the first OnEnable. It is restored whenever the
    /// centred entry is owned or is a special slot, after greyscale was applied for a locked pet.
    /// </summary>
    Material originalMaterial;
    public Material originalMaterialSprite;
    public Text petCounterNum;
    public Text petCounterDen;
    public GameObject codeButton;
    public Text clock;
    public Text descri;
    public Color desc3_color1;
    public Color desc3_color2;
    /// <summary>
    /// Base scale taken once from the first entry object ever built; -1 means it has not been
    /// captured yet. Refresh grows the centred entry to 2.25 times this and keeps the others at
    /// 0.975 times.
    /// </summary>
    float size = -1;

    /// <summary>
    /// Pet that was equipped when the section opened. CheckExitPet falls back to it when leaving on
    /// an entry that is not available.
    /// </summary>
    public int lastPet = -1;

    bool onDrag;
    Vector3 lastDrag;




    /// <summary>
    /// pets, offsets and order are parallel lists: element i of each belongs to the same carousel
    /// entry, so they must be rebuilt together and always have the same length.
    /// </summary>
    List<GameObject> pets;
    List<Vector3> offsets;
    float limit;

    int target = -1;
    float targetTime = -1;
    float targetTimeMax = -1;
    float prevPos = -1;
    /// <summary>
    /// Carousel content in display order. Non-negative values are pet ids; negative values are
    /// special slots that Make, UpdateLabel and Purchase each handle by value.
    /// </summary>
    List<int> order;
    Image labelBackground;

    float time = maxTime;
    /// <summary>
    /// Last DateTime second seen by Update, so the once-per-second check runs only when the
    /// wall-clock second changes; -1 forces the check on the next frame.
    /// </summary>
    int seconds = -1;
    /// <summary>
    /// Entry value that the floating shine image follows while doShine is set.
    /// </summary>
    int shinyPet = -1;
    /// <summary>
    /// Result of LoadCode. It is static so it survives between openings of the section, and
    /// RefreshCode reads it.
    /// </summary>
    static bool showCode;

    float nextLerp = 1;

    /// <summary>
    /// Fling velocity added to currentPos each frame while not dragging. EndDrag sets it and Update
    /// decays it.
    /// </summary>
    float speed;
    /// <summary>
    /// Fractional index into order; entry i is drawn at (i - currentPos) * sep. At 3.4, entry 3 is
    /// the rounded, grown one, and entry 4 sits 0.9 world units to the right (0.6 steps × 1.5).
    /// </summary>
    float currentPos;
    bool doShine;
    /// <summary>
    /// Entry value last picked. PickPet overwrites it every frame with the centred entry, so
    /// Collect acts on what is being shown.
    /// </summary>
    int index;
    /// <summary>
    /// Last entry that PickPet accepted, either an available pet or -1.
    /// </summary>
    public int selected = -1;
    public Image[] skillsImg;

    /// <summary>
    /// Turns the last pointer movement into a fling. The previous and current pointer positions are
    /// both projected onto the carousel plane, and their x difference divided by frame time becomes
    /// speed. A rightward swipe gives a negative value, so currentPos falls and earlier entries
    /// come in, following the drag direction.
    /// </summary>
    public void EndDrag(BaseEventData eventData)
    {
        PointerEventData ped = eventData as PointerEventData;
        if (!onDrag)
            return;
        onDrag = false;
        // With no horizontal movement in the final event, the drag ends without a fling and speed
        // stays at the 0 that Update held while dragging.
        if (ped.delta.x == 0)
            return;
        float val = GetPos(ped.position - ped.delta).x - GetPos(ped.position).x;
        speed = val / Time.deltaTime;
    }
    public void OnEnable()
    {

        // Starts a fresh download each time the section opens. RefreshCode applies what the
        // previous download decided, and LoadCode refreshes the button again when it finishes.
        ShowCode();
        RefreshCode();
        // labelBackground also works as a run-once flag, so the EndDrag listener is added to the
        // jump button only on the first enable and not once per opening.
        if (labelBackground == null)
        {
            labelBackground = transform.Find("label/back").GetComponent<Image>();
            originalMaterial = labelBackground.material;

            EventTrigger trigger = transform.Find("label/jump_button").GetComponent<EventTrigger>();
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.EndDrag;
            entry.callback = new EventTrigger.TriggerEvent();
            UnityEngine.Events.UnityAction<BaseEventData> call = new UnityEngine.Events.UnityAction<BaseEventData>(EndDrag);
            entry.callback.AddListener(call);
            trigger.triggers.Add(entry);
        }
        AnalyticsSS.DoEvent("firststore");
        // Saved so CheckExitPet can put this pet back if the player leaves on an entry that is not
        // available.
        lastPet = PetStats.pet;
        // Denominator of the owned counter, zero-padded to two digits; a total of 7 reads "/07".
        petCounterDen.text = "/" + PetStats.petNum.ToString("00");
        Vector3 center = GetPos(Vector3.zero);
        limit = center.x;
        StoreGeneral.instance.general.ButtonsVisible(false);
        // Builds the entry objects only if they do not exist yet, but always recomputes index from
        // the announced or equipped pet.
        Make(false);

        // Jumps straight to that entry. IndexOf gives -1 when index is not in order, and Update
        // then pushes currentPos back toward 0.
        currentPos = order.IndexOf(index);
        RefreshInfo();
    }

    public void Share()
    {
        // Shares the centred entry and tells the share code whether it is the entry currently
        // marked shiny.
        int _pet = order[clampedCurrentPos];
        SocialSins.instance.PetPic(false, _pet, _pet == shinyPet, gameObject);
    }

    public void DoneShare()
    {
    }

    public void Info()
    {
        CloudSequencePopup.PrepareShow(false, null);
    }
    public void Code()
    {
        StoreGeneral.instance.code_C.Show();
    }

    /// <summary>
    /// Shared button handler whose effect depends on the centred entry. Entry 36 goes to Twitter(),
    /// entry 35 goes to Facebook(), and any other entry runs the social hop action and opens a
    /// store page.
    /// </summary>
    public void HappyHop()
    {
        if (realIndex == 36)
        {
            Twitter();
        }
        else if (realIndex == 35)
        {
            Facebook();
        }
        else
        {
            SocialSins.instance.TryHappyHop();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.fendalor.hop");
        }

    }

    public void Twitter()
    {
        // Reads lastIndex, which UpdateLabel sets to the centred entry on every call. Entries 34
        // and 33 each open a fixed profile page; every other entry runs the social Twitter action.
        if (lastIndex == 34)
            Application.OpenURL("https://twitter.com/example_artist_one");
        else if (lastIndex == 33)
            Application.OpenURL("https://twitter.com/example_artist_two");
        else
        {
            SocialSins.instance.TryTwitter();
        }
    }

    public void Facebook()
    {
        SocialSins.instance.TryFacebook();
    }

    public static bool backHome = false;

    /// <summary>
    /// Static so it can run from outside the section, and it does nothing while the section object
    /// does not exist. If the centred entry is not available, the equipped pet is reset to the one
    /// saved in OnEnable.
    /// </summary>
    public static void CheckExitPet()
    {
        if (StoreGeneral.instance.m_meemos == null)
            return;


        if (!PetStats.PetAvailable(StoreGeneral.instance.meemos_C.order[StoreGeneral.instance.meemos_C.clampedCurrentPos]))
        {
            PetStats.pet = StoreGeneral.instance.meemos_C.lastPet;
        }
    }

    public override void Back()
    {
        // Settles the equipped pet before any screen change.
        CheckExitPet();
        PetPiratePopup.railed = false;
        PetGreenFirePopup.railed = false;
        // backHome and Pinata.dailyHome each pick a return path to the home screen. The second
        // also reopens the pinata view and shows the veil while pinatas remain. Otherwise
        // Section.Back decides. backHome is always cleared afterwards, and dailyHome is cleared in
        // its own branch.
        if (backHome)
        {
            Hide();
            StoreGeneral.instance.home.Show();
            DailyReward.Check();
        }
        else if (Pinata.dailyHome)
        {
            Hide();
            StoreGeneral.instance.SetVeil(Stats.pinatas > 0);
            StoreGeneral.instance.home.Show();
            StoreGeneral.instance.pinata_C.Show(true);
            Pinata.dailyHome = false;
        }
        else
        {
            base.Back();
        }
        backHome = false;
        StoreGeneral.instance.general.ButtonsVisible(true);
        Audio.instance.Play(Audio.Clips.Button);
    }

    /// <summary>
    /// Badge count for the store: the number of pets with a collectable reward. It is read straight
    /// from PetStats, so no instance is needed.
    /// </summary>
    public static int Notifications()
    {
        return PetStats.GetCollectableCount();
    }
    /// <summary>
    /// Marks the centred entry as shiny. Update then keeps the shine on it until the carousel moves
    /// to another entry.
    /// </summary>
    public void ShineCurrent()
    {
        shinyPet = order[clampedCurrentPos];
        doShine = true;
    }
    /// <summary>
    /// Marks a pet id as shiny without moving the carousel. Update keeps the shine only while that
    /// entry is centred, so for an entry that is not centred the shine shows for a single frame.
    /// </summary>
    public void DoShine(int _pet)
    {
        shinyPet = _pet;
        doShine = true;
    }

    public static bool ShowCode()
    {
        bool show = false;
        // The coroutine is hosted by StoreGeneral's instance because this method is static. The
        // outcome arrives later through showCode, not through the return value.
        StoreGeneral.instance.StartCoroutine(LoadCode());
        return show;
    }
    public void RefreshCode()
    {
        // Applies the shared showCode result to the code button.
        codeButton.SetActive(showCode);
    }
    /// <summary>
    /// Polls the request every 0.1 seconds until it is done. A non-empty body turns the code button
    /// on, and a missing or empty body turns it off. The section's button is refreshed right away
    /// only on the success path; the other paths take effect at the next RefreshCode.
    /// </summary>
    static IEnumerator LoadCode()
    {
        // The current tick count is appended so that each request URL is different.
        WWW www = new WWW("http://fendalor.example/ssmessage/daily_message_android?p=" + System.DateTime.Now.Ticks);
        while (!www.isDone)
        {
            yield return new WaitForSeconds(.1f);

        }
        if (www.isDone && www.bytes != null)
        {

            string text = Encoding.UTF8.GetString(www.bytes);
            if (text.Length > 0)
            {
                showCode = true;
                // m_meemos is checked before meemos_C, so the button is refreshed only when the
                // section object has been created.
                if (StoreGeneral.instance.m_meemos != null)
                {
                    if (StoreGeneral.instance.meemos_C)
                        StoreGeneral.instance.meemos_C.RefreshCode();
                }
            }
            else
            {
                showCode = false;
            }
        }
        else
        {
            showCode = false;
        }
    }
    /// <summary>
    /// Chooses which entry to centre and, on first use or when forced, destroys and rebuilds every
    /// entry object. force=true rebuilds even when objects exist. _stay=true skips reading the
    /// announced and equipped pet, which leaves current at -1.
    /// </summary>
    public void Make(bool force = false, bool _stay = false)
    {

        int current = -1;
        if (!_stay)
        {
            // An announced pet is used once: it becomes the centred and shiny entry, and doShine
            // turns on only if it was announced as new. Both announce fields are reset, so the
            // next opening falls back to PetStats.pet.
            if (PetStats.announcePet != -1)
            {
                current = PetStats.announcePet;
                shinyPet = PetStats.announcePet;
                PetStats.announcePet = -1;
                doShine = PetStats.announcePetNew;
                PetStats.announcePetNew = false;
            }
            else
            {
                current = PetStats.pet;
            }
        }

        // On the very first visit the carousel opens on entry 35 or 36 while the matching social
        // action is not done yet. The flag is saved at once, so this happens only one time.
        if (!SaveCentral.GetBool("firstTimePets"))
        {
            if (!Stats.doneFacebook)
            {
                index = 35;
            }
            else if (!Stats.doneTwitter)
            {
                index = 36;
            }
            else
            {
                index = current;
            }
            SaveCentral.SetBool("firstTimePets", true);
        }
        else
        {
            index = current;
        }
        // Rebuilds only when no entries exist or force is set; otherwise the existing objects and
        // currentPos are kept.
        if (pets == null || force)
        {
            if (pets != null)
            {
                // Destroys from the end, so each removal does not shift the indices still to be
                // visited.
                for (int i = pets.Count - 1; i >= 0; i--)
                {
                    GameObject go = pets[i];
                    pets.RemoveAt(i);
                    Destroy(go);
                }

            }
            // Fixed display order. The -5 and -4 bundle slots are inserted only while their pack
            // is not owned and one of its two pets is still unavailable, so every later entry's
            // index shifts by up to two depending on ownership.
            order = new List<int>();
			order.Add(-1);
			order.Add(9);
			order.Add(8);
			order.Add(31);
			order.Add(38);
			order.Add(33);
			order.Add(34);

            if (!Stats.pack2)
            {
                if (!PetStats.PetAvailable(34) || !PetStats.PetAvailable(33))
                {
                    order.Add(-5);
                }
            }

            order.Add(19);
            order.Add(20);

            if (!Stats.packYT)
            {
                if (!PetStats.PetAvailable(19) || !PetStats.PetAvailable(20))
                {
                    order.Add(-4);
                }
            }

            order.Add(35);
            order.Add(36);

            order.Add(0);
            order.Add(1);
            order.Add(2);
            order.Add(3);
            order.Add(5);
            order.Add(4);
            order.Add(7);
            order.Add(21);
            order.Add(6);
            order.Add(17);
            order.Add(16);
            order.Add(11);
            order.Add(28);
            order.Add(26);
            order.Add(29);
            order.Add(27);
            order.Add(10);
            order.Add(12);
            order.Add(25);
            order.Add(14);
            order.Add(15);
            order.Add(13);
            order.Add(18);
            order.Add(39);
            order.Add(40);
            order.Add(48);
            order.Add(22);
            order.Add(23);
            order.Add(24);
            order.Add(32);
            order.Add(37);
            order.Add(30);
            order.Add(41);
            order.Add(42);
            order.Add(43);
            order.Add(44);
            order.Add(45);
            order.Add(46);
            order.Add(47);
            order.Add(-6);
            order.Add(-7);
            order.Add(-8);

            // Must be set before the loop, because each object is placed relative to currentPos.
            currentPos = order.IndexOf(index);
            pets = new List<GameObject>();
            offsets = new List<Vector3>();
            for (int i = 0; i < order.Count; i++)
            {
                // needsGreyscale marks plain entries whose material reflects ownership. fromchild
                // marks composite slots whose sprites live on children, which leaves the parent
                // object without a SpriteRenderer.
                bool needsGreyscale = false;
                bool fromchild = false;
                GameObject go = new GameObject(i.ToString() + "_pet");
                // Negative values have no pet sprite; only -1 gets one, voidMeemo, just below.
                Sprite sprite = order[i] < 0 ? null : StoreGeneral.instance.pets[order[i]];
                if (order[i] == -1)
                {
                    sprite = voidMeemo;
                }
                else if (order[i] == -4)
                {
                    // Bundle slot -4. Child 0 must be the shine, a copy of the UI shine sprite,
                    // because Refresh shows and spins child 0 only while the slot is centred. Pets
                    // 20 and 19 follow, with the second mirrored on x.
                    fromchild = true;
                    GameObject shine = new GameObject(i.ToString() + "_shine");
                    shine.AddComponent<SpriteRenderer>().sprite = this.shine.GetComponent<Image>().sprite;
                    shine.transform.SetParent(go.transform);
                    shine.transform.localScale = Vector3.one * 0.663f;
                    shine.transform.localPosition = Vector3.zero;
                    // Every world sprite takes the root canvas's sorting layer, one order above
                    // the canvas, so it draws over that canvas.
                    shine.GetComponent<SpriteRenderer>().sortingLayerID = transform.root.GetComponent<Canvas>().sortingLayerID;
                    shine.GetComponent<SpriteRenderer>().sortingOrder = transform.root.GetComponent<Canvas>().sortingOrder + 1;

                    GameObject girl = new GameObject(i.ToString() + "_pet_0");
                    girl.AddComponent<SpriteRenderer>().sprite = StoreGeneral.instance.pets[20];
                    girl.transform.SetParent(go.transform);
                    girl.transform.localScale = Vector3.one * 0.85f;
                    girl.transform.localPosition = new Vector3(-0.159f, -0.008f, -0.1f);
                    girl.GetComponent<SpriteRenderer>().sortingLayerID = transform.root.GetComponent<Canvas>().sortingLayerID;
                    girl.GetComponent<SpriteRenderer>().sortingOrder = transform.root.GetComponent<Canvas>().sortingOrder + 1;

                    GameObject boy = new GameObject(i.ToString() + "_pet_1");
                    boy.AddComponent<SpriteRenderer>().sprite = StoreGeneral.instance.pets[19];
                    boy.transform.SetParent(go.transform);
                    boy.transform.localScale = (new Vector3(-1, 1, 1)) * 0.85f;
                    boy.transform.localPosition = new Vector3(0.232f, 0.053f, -0.3f);
                    boy.GetComponent<SpriteRenderer>().sortingLayerID = transform.root.GetComponent<Canvas>().sortingLayerID;
                    boy.GetComponent<SpriteRenderer>().sortingOrder = transform.root.GetComponent<Canvas>().sortingOrder + 1;
                }
                else if (order[i] == -5)
                {
                    // Bundle slot -5 uses the same layout as -4, with pets 33 and 34 at different
                    // offsets and depths.
                    fromchild = true;
                    GameObject shine = new GameObject(i.ToString() + "_shine");
                    shine.AddComponent<SpriteRenderer>().sprite = this.shine.GetComponent<Image>().sprite;
                    shine.transform.SetParent(go.transform);
                    shine.transform.localScale = Vector3.one * 0.663f;
                    shine.transform.localPosition = Vector3.zero;
                    shine.GetComponent<SpriteRenderer>().sortingLayerID = transform.root.GetComponent<Canvas>().sortingLayerID;
                    shine.GetComponent<SpriteRenderer>().sortingOrder = transform.root.GetComponent<Canvas>().sortingOrder + 1;
                    GameObject girl = new GameObject(i.ToString() + "_pet_0");
                    girl.AddComponent<SpriteRenderer>().sprite = StoreGeneral.instance.pets[33];
                    girl.transform.SetParent(go.transform);
                    girl.transform.localScale = Vector3.one * 0.85f;
                    girl.transform.localPosition = new Vector3(0.248f, -0.11f, -0.3f);
                    girl.GetComponent<SpriteRenderer>().sortingLayerID = transform.root.GetComponent<Canvas>().sortingLayerID;
                    girl.GetComponent<SpriteRenderer>().sortingOrder = transform.root.GetComponent<Canvas>().sortingOrder + 1;

                    GameObject boy = new GameObject(i.ToString() + "_pet_1");
                    boy.AddComponent<SpriteRenderer>().sprite = StoreGeneral.instance.pets[34];
                    boy.transform.SetParent(go.transform);
                    boy.transform.localScale = (new Vector3(-1, 1, 1)) * 0.85f;
                    boy.transform.localPosition = new Vector3(-0.362f, 0.231f, -0.2f);
                    boy.GetComponent<SpriteRenderer>().sortingLayerID = transform.root.GetComponent<Canvas>().sortingLayerID;
                    boy.GetComponent<SpriteRenderer>().sortingOrder = transform.root.GetComponent<Canvas>().sortingOrder + 1;
                }
                else if (order[i] == -6 || order[i] == -7 || order[i] == -8)
                {
                    // Rune slots share the rune sprite. Only -7 also gets a shine as child 0,
                    // which is why Refresh spins child 0 just for -4, -5 and -7.
                    fromchild = true;
                    if (order[i] == -7)
                    {

                        GameObject shine = new GameObject(i.ToString() + "_shine");
                        shine.AddComponent<SpriteRenderer>().sprite = this.shine.GetComponent<Image>().sprite;
                        shine.transform.SetParent(go.transform);
                        shine.transform.localScale = Vector3.one * 0.663f;
                        shine.transform.localPosition = Vector3.zero;
                        shine.GetComponent<SpriteRenderer>().sortingLayerID = transform.root.GetComponent<Canvas>().sortingLayerID;
                        shine.GetComponent<SpriteRenderer>().sortingOrder = transform.root.GetComponent<Canvas>().sortingOrder + 1;
                    }

                    GameObject rune = new GameObject(i.ToString() + "_pet_0");
                    rune.AddComponent<SpriteRenderer>().sprite = this.rune;
                    rune.transform.SetParent(go.transform);
                    rune.transform.localScale = Vector3.one * 0.65f;
                    rune.transform.localPosition = new Vector3(0, 0, -0.1f);
                    rune.GetComponent<SpriteRenderer>().sortingLayerID = transform.root.GetComponent<Canvas>().sortingLayerID;
                    rune.GetComponent<SpriteRenderer>().sortingOrder = transform.root.GetComponent<Canvas>().sortingOrder + 1;
                }
                else
                {
                    // Any other value, including every pet id, gets its own renderer with
                    // ownership-based material.
                    needsGreyscale = true;
                }
                go.transform.SetParent(transform);
                if (!fromchild)
                {
                    go.AddComponent<SpriteRenderer>().sprite = sprite;
                    if (needsGreyscale)
                    {
                        // Unavailable pets are drawn with the greyscale sprite material.
                        // UpdateLabel switches it back once the pet is available and centred.
                        go.GetComponent<SpriteRenderer>().material = PetStats.PetAvailable(order[i]) ? originalMaterialSprite : greyscaleMaterialSprite;
                    }
                    go.GetComponent<SpriteRenderer>().sortingLayerID = transform.root.GetComponent<Canvas>().sortingLayerID;
                    go.GetComponent<SpriteRenderer>().sortingOrder = transform.root.GetComponent<Canvas>().sortingOrder + 1;
                }

                pets.Add(go);
                // Offsets are derived only for entries that have a sprite, meaning pets and -1;
                // composite slots get zero.
                if (sprite != null)
                {
                    // Shifts each sprite so that its horizontal centre, and a point 40% up from
                    // its bottom, land on the slot position whatever its pivot. A 200×200 sprite
                    // with pivot (100,100) at 100 pixels per unit gets an offset of (0, 0.2).
                    offsets.Add(new Vector3((sprite.pivot.x - sprite.rect.width * .5f) / sprite.pixelsPerUnit, (sprite.pivot.y - sprite.rect.height * .4f) / sprite.pixelsPerUnit, 0));
                    // Pet entries get an exclamation marker as child 0, active while a reward can
                    // be collected. Update and UpdateLabel toggle it through GetChild(0).
                    if (order[i] >= 0)
                    {
                        GameObject ex = new GameObject();
                        ex.transform.SetParent(go.transform);
                        ex.AddComponent<SpriteRenderer>().sprite = excl;
                        ex.transform.localPosition = new Vector3(.3f, .2f, -0.1f);
                        ex.transform.localScale = Vector3.one * .35f;
                        ex.GetComponent<SpriteRenderer>().sortingLayerID = transform.root.GetComponent<Canvas>().sortingLayerID;
                        ex.GetComponent<SpriteRenderer>().sortingOrder = transform.root.GetComponent<Canvas>().sortingOrder + 1;
                        ex.SetActive(PetStats.CollectAvailable(order[i]));
                    }
                }
                else
                {
                    offsets.Add(Vector3.zero);
                }
                // size comes from the first object made, whose scale is still the default, and is
                // reused for every later build.
                if (size < 0)
                {
                    size = go.transform.localScale.x;
                }
                // Every entry starts at the small scale; Refresh grows the centred one over the
                // following frames.
                pets[i].transform.localScale = Vector3.one * size * 0.975f;
                pets[i].transform.position = new Vector3((i - currentPos) * sep, height, transform.position.z) + offsets[i];

            }
            // Applies the first step of the grow-and-move animation right after building.
            Refresh();
        }
    }

    /// <summary>
    /// Projects a screen point onto a plane that runs through this section's position and faces
    /// along the z axis, and returns the world point under it. The drag and fling code compares x
    /// values of these points, so movement is measured in carousel units.
    /// </summary>
    Vector3 GetPos(Vector3 _screen)
    {
        Ray ray = Camera.main.ScreenPointToRay(_screen);
        Plane p = new Plane((Vector3.forward * -1), transform.position);
        float nume = 0;
        
        p.Raycast(ray, out nume);
        Vector3 hit = ray.GetPoint(nume);
        return hit;
    }

    /// <summary>
    /// Starts a drag by remembering currentPos and the world point under the pointer. Update then
    /// derives the new position from total displacement since this call, not from per-frame deltas.
    /// </summary>
    public void InitializeDrag()
    {
        onDrag = true;
        tempCurrentPos = currentPos;
        lastDrag = Input.mousePosition;
        dragPos = Input.mousePosition;
        dragPosW = GetPos(dragPos);
        target = -1;
        targetTime = -1;
    }

    public void StopDrag()
    {
    }

    Vector3 dragPos;
    Vector3 dragPosW;
    float tempCurrentPos = 0;


    /// <summary>
    /// Moves and scales every entry toward its layout for this frame. The entry nearest currentPos
    /// heads for the centre point at 2.25×size; every other entry heads for its slot at (i -
    /// currentPos) * sep and 0.975×size.
    /// </summary>
    void Refresh()
    {
        for (int i = 0; i < pets.Count; i++)
        {
            int toBg = Mathf.RoundToInt(currentPos);
            Vector3 pos = new Vector3((i - currentPos) * sep, height, 0) + offsets[i];
            Vector3 bg = new Vector3(0, height, height) + offsets[i];
            
            
            // Progress is recovered from the current scale instead of being stored. InverseLerp
            // measures how far the scale already is from start to goal, and 10 × deltaTime is
            // added as this frame's step; Lerp clamps at 1. With size 1 at 60 fps, a newly centred
            // entry at scale 0.975 reaches about 0.975 + 0.167 × 1.275 ≈ 1.19.
            float lerp = Mathf.InverseLerp((toBg == i) ? .975f * size : 2.25f * size, (toBg == i) ? 2.25f * size : .975f * size, pets[i].transform.localScale.x);
            pets[i].transform.localScale = Vector3.Lerp((toBg == i) ? Vector3.one * .975f * size : Vector3.one * 2.25f * size, (toBg == i) ? Vector3.one * 2.25f * size : Vector3.one * .975f * size, lerp + Time.deltaTime*10);
            // Position uses the same progress value, so scale and position stay in step. An entry
            // that just left the centre shrinks and slides back to its slot at the same rate.
            pets[i].transform.position = Vector3.Lerp((toBg == i) ? pos : bg, (toBg == i) ? bg : pos, lerp + Time.deltaTime*10);

            if (order[i] == -4 || order[i] == -5 || order[i] == -7)
            {
                // Composite slots with a shine child show it only while centred, spinning at 15
                // degrees per second.
                pets[i].transform.GetChild(0).gameObject.SetActive(i == toBg);
                pets[i].transform.GetChild(0).Rotate(new Vector3(0, 0, Time.deltaTime * 15));
            }
        }
    }

    public void RefreshInfo()
    {
        // Owned-pet counter as two digits, then a forced label rebuild.
        petCounterNum.text = (PetStats.GetAvailablePets().Length).ToString("00");
        UpdateLabel(true);
    }

    /// <summary>
    /// currentPos rounded to the nearest entry and clamped into order's range. It stays a valid
    /// index while a fling or overscroll carries currentPos outside the list: -0.4 gives 0, and 2.6
    /// gives 3.
    /// </summary>
    int clampedCurrentPos
    {
        get { return Mathf.Clamp(Mathf.RoundToInt(currentPos), 0, order.Count - 1); }
        set { }
    }

    public void GoAndShine(PetStats.PetEnum _pet)
    {
        // Sets currentPos directly to the given pet's entry; Refresh then animates the objects
        // toward it.
        currentPos = order.IndexOf((int)_pet);
        ShineCurrent();
    }

    void Update()
    {
        // Runs at most once per wall-clock second while a pet entry is centred. If its reward just
        // became collectable and the marker is still hidden, the marker is shown and the label
        // rebuilt. While the reward is not collectable and has a timer, only the clock text is
        // refreshed.
        if (seconds != DateTime.Now.Second && realIndex >= 0)
        {
            if (PetStats.CollectAvailable(realIndex) && !pets[clampedCurrentPos].transform.GetChild(0).gameObject.activeSelf)
            {
                pets[clampedCurrentPos].transform.GetChild(0).gameObject.SetActive(PetStats.CollectAvailable(realIndex));
                UpdateLabel(true);
            }
            else if (!PetStats.CollectAvailable(realIndex))
            {

                if (PetStats.GetReward(realIndex).time > 0)
                {
                    clock.text = GetCounter(realIndex);
                }
            }
        }
        seconds = DateTime.Now.Second;
        if (infoButton.activeSelf)
            infoButton.transform.localScale = Vector3.one * Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2, 1));
        lastDrag = Input.mousePosition;
        float lastPos = currentPos;

        // While dragging, currentPos follows total pointer travel since InitializeDrag. Moving the
        // pointer 3 world units right with sep 1.5 lowers it by 2, bringing entries from the left
        // into the centre. speed is held at 0, so a release without movement does not fling.
        if (onDrag)
        {
            speed = 0;
            Vector3 originalPos = dragPosW;
            // This local currentPos is a world point that hides the field; the field is written
            // through this.currentPos.
            Vector3 currentPos = GetPos(Input.mousePosition);
            float xdif = (currentPos - originalPos).x;
            this.currentPos = tempCurrentPos - xdif / sep;
        }
        else
        {
            // Applies the fling velocity, then eases it toward zero by 5 × deltaTime of its value
            // each frame.
            currentPos += speed * Time.deltaTime;
            speed = Mathf.Lerp(speed, 0, Time.deltaTime * 5);//ease
            //CLAMP
            if (currentPos < 0)
            {
                // Past either end of the list, the position is pushed back at 18 entries per
                // second and the fling is cancelled, so overscroll returns gradually instead of
                // stopping hard.
                currentPos += Time.deltaTime * 18;
                speed = 0;
            }
            if (currentPos > order.Count - 1)
            {
                currentPos -= Time.deltaTime * 18;
                speed = 0;
            }
        }

        
        // Runs every frame, so stopping on an owned pet equips it without a tap.
        PickPet(order[clampedCurrentPos]);

        Refresh();
        // Cheap while the centred entry is unchanged, because UpdateLabel returns early unless the
        // entry moved or a rebuild is forced.
        UpdateLabel();
        if (doShine)
        {
            // Finds the last slot holding shinyPet so the shine image follows that object. The
            // shine stays on only while that entry is centred, and is hidden the frame after the
            // carousel moves off it.
            int index = -1;
            for (int i = 0; i < order.Count; i++)
            {
                if (order[i] == shinyPet)
                {
                    index = i;
                }
            }

            bool isShiny = order[clampedCurrentPos] == shinyPet;
            shine.GetComponent<Image>().color = Color.white;
            if (!isShiny)
                doShine = false;

            if (!shine.activeSelf)
            {
                shine.SetActive(true);
            }
            shine.transform.position = pets[index].transform.position;

            shine.transform.Rotate(new Vector3(0, 0, Time.deltaTime * 15));
        }
        else if (shine.activeSelf)
        {
            shine.SetActive(false);
        }
    }

    /// <summary>
    /// Time left until the pet's reward: the reward interval minus the seconds elapsed since the
    /// pet's stored time, shown as hours:minutes:seconds with hours not wrapped at 24. A 7200 s
    /// interval with 1000 s elapsed returns 01:43:20; once elapsed time exceeds the interval it
    /// returns ???.
    /// </summary>
    static string GetCounter(int _pet)
    {


        string ret = "???";
        int now = PetStats.NowSeconds();
        int diff = now - PetStats.GetPetTime(_pet);

        diff = PetStats.GetRewardTime(_pet) - diff;
        if (diff >= 0)
        {
            ret = (((diff) / 3600)).ToString("00") + ":";
            ret += ((((diff) / 60) % 60)).ToString("00") + ":";
            ret += ((diff % 60)).ToString("00");
        }
        return ret;
    }

    /// <summary>
    /// index always takes the centred value, but selection and the equipped pet change only for -1
    /// or an available pet. Locked pets and the other special slots leave the previous choice
    /// equipped.
    /// </summary>
    void PickPet(int _index)
    {
        index = _index;
        if ((index == -1 || (index >= 0 && PetStats.PetAvailable(index))))
        {
            selected = index;
            PetStats.pet = selected;

        }
    }

    /// <summary>
    /// These properties find their label objects by path on first use and cache them, so every path
    /// must exist under this section's transform.
    /// </summary>
    CanvasGroup m_label;
    CanvasGroup label
    {
        get
        {
            if (m_label == null)
            {
                m_label = transform.Find("label").GetComponent<CanvasGroup>();
            }
            return m_label;
        }
        set { }
    }


    GameObject m_buy;
    GameObject buy
    {
        get
        {
            if (m_buy == null)
            {
                m_buy = transform.Find("label/buy").gameObject;
            }
            return m_buy;
        }
        set { }
    }

    GameObject m_collect;
    GameObject collect
    {
        get
        {
            if (m_collect == null)
            {
                m_collect = transform.Find("label/collect").gameObject;
            }
            return m_collect;
        }
        set { }
    }

    GameObject m_share;
    GameObject share
    {
        get
        {
            if (m_share == null)
            {
                m_share = transform.Find("pic_button").gameObject;
            }
            return m_share;
        }
        set { }
    }


    GameObject m_level;
    GameObject level
    {
        get
        {
            if (m_level == null)
            {
                m_level = transform.Find("label/level").gameObject;
            }
            return m_level;
        }
        set { }
    }

    Text m_counterSoul;
    Text counterSoul
    {
        get
        {
            if (m_counterSoul == null)
            {
                m_counterSoul = transform.Find("label/collect/counter1/text").GetComponent<Text>();
            }
            return m_counterSoul;
        }
        set { }
    }

    Text m_counterFeather;
    Text counterFeather
    {
        get
        {
            if (m_counterFeather == null)
            {
                m_counterFeather = transform.Find("label/collect/counter2/text").GetComponent<Text>();
            }
            return m_counterFeather;
        }
        set { }
    }
    public Image iconRune;
    public Image iconPinata;


    public GameObject downloadHop;
    public Text downloadHopText;
    GameObject m_sandp;
    GameObject sandp
    {
        get
        {
            if (m_sandp == null)
            {
                m_sandp = transform.Find("label/s_p").gameObject;
            }
            return m_sandp;
        }
        set { }
    }

    public GameObject nandd;
    public GameObject nandd2;

    Text m_descripcion4;
    Text descripcion4
    {
        get
        {
            if (m_descripcion4 == null)
            {
                m_descripcion4 = transform.Find("label/description4").GetComponent<Text>();
            }
            return m_descripcion4;
        }
        set { }
    }

    Text m_descripcion6;
    Text descripcion6
    {
        get
        {
            if (m_descripcion6 == null)
            {
                m_descripcion6 = transform.Find("label/description6").GetComponent<Text>();
            }
            return m_descripcion6;
        }
        set { }
    }

    Text m_descripcion3b;
    Text descripcion3b
    {
        get
        {
            if (m_descripcion3b == null)
            {
                m_descripcion3b = transform.Find("label/description3").GetComponent<Text>();
            }
            return m_descripcion3b;
        }
        set { }
    }

    Text m_descripcion5;
    Text descripcion5
    {
        get
        {
            if (m_descripcion5 == null)
            {
                m_descripcion5 = transform.Find("label/description5").GetComponent<Text>();
            }
            return m_descripcion5;
        }
        set { }
    }

    Text m_precioLevel;
    Text precioLevel
    {
        get
        {
            if (m_precioLevel == null)
            {
                m_precioLevel = transform.Find("label/level/buy/text").GetComponent<Text>();
            }
            return m_precioLevel;
        }
        set { }
    }
    Text m_petLabel;
    Text petLabel
    {
        get
        {
            if (m_petLabel == null)
            {
                m_petLabel = transform.Find("label/name").GetComponent<Text>();
            }
            return m_petLabel;
        }
        set { }
    }

    Text m_petLabel2;
    Text petLabel2
    {
        get
        {
            if (m_petLabel2 == null)
            {
                m_petLabel2 = transform.Find("label/name2").GetComponent<Text>();
            }
            return m_petLabel2;
        }
        set { }
    }

    Text m_mLabel;
    Text mLabel
    {
        get
        {
            if (m_mLabel == null)
            {
                m_mLabel = transform.Find("label/name3").GetComponent<Text>();
            }
            return m_mLabel;
        }
        set { }
    }

    /// <summary>
    /// Seven filled level markers named token0 to token6; the level loops in UpdateLabel use the
    /// same count.
    /// </summary>
    GameObject[] m_levelTokens;
    GameObject[] levelTokens
    {
        get
        {
            if (m_levelTokens == null)
            {
                m_levelTokens = new GameObject[7];
                for (int i = 0; i < m_levelTokens.Length; i++)
                {
                    m_levelTokens[i] = transform.Find("label/level/token" + i).gameObject;
                }
            }
            return m_levelTokens;
        }
        set { }
    }

    /// <summary>
    /// Matching empty markers, shown up to the pet's maximum level.
    /// </summary>
    GameObject[] m_levelTokensE;
    GameObject[] levelTokensE
    {
        get
        {
            if (m_levelTokensE == null)
            {
                m_levelTokensE = new GameObject[7];
                for (int i = 0; i < m_levelTokensE.Length; i++)
                {
                    m_levelTokensE[i] = transform.Find("label/level/empty" + i).gameObject;
                }
            }
            return m_levelTokensE;
        }
        set { }
    }

    GameObject m_stwitter;
    GameObject stwitter
    {
        get
        {
            if (m_stwitter == null)
            {
                m_stwitter = transform.Find("label/twitter").gameObject;
            }
            return m_stwitter;
        }
        set { }
    }

    GameObject m_sfacebook;
    GameObject sfacebook
    {
        get
        {
            if (m_sfacebook == null)
            {
                m_sfacebook = transform.Find("label/facebook").gameObject;
            }
            return m_sfacebook;
        }
        set { }
    }

    
    /// <summary>
    /// Opens the level confirmation, child 1 of the level panel, only when both souls and feathers
    /// cover the cost; otherwise the press just plays the button sound.
    /// </summary>
    public void PurchaseLevel()
    {
        Audio.instance.Play(Audio.Clips.Button);
        if (Stats.souls >= PetStats.GetCost(realIndex).souls)
        {
            if (Stats.feathers >= PetStats.GetCost(realIndex).feathers)
            {
                level.transform.GetChild(1).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Pays for the next level of the centred pet, then rebuilds the label. The rebuild also hides
    /// the confirmation again for an owned pet without a pending reward.
    /// </summary>
    public void ConfirmPurchaseLevel()
    {
        PetStats.PayLevel(realIndex);
        UpdateLabel(true);
        Audio.instance.Play(Audio.Clips.ButtonBuy);
    }


    /// <summary>
    /// Entry value at the centred slot; the button handlers use it to know which entry they refer
    /// to.
    /// </summary>
    int realIndex
    {
        get { return order[clampedCurrentPos]; }
        set { }
    }
    public void SPLink()
    {
        Application.OpenURL("http://www.pet-partner.example");
    }
    public void NDLink()
    {
        Application.OpenURL("https://www.youtube.com/watch?v=nF27GfznBO4");
    }
    /// <summary>
    /// -3 never appears in order, so the first UpdateLabel always rebuilds.
    /// </summary>
    int lastIndex = -3;
    /// <summary>
    /// Extra line gathered during a rebuild, mostly by the product setup helpers, and appended in
    /// colour at the end.
    /// </summary>
    string extra = string.Empty;
    /// <summary>
    /// Rebuilds the whole label for the centred entry when it differs from the last one or _force
    /// is set, then records it. Each rebuild first hides or resets the optional parts, and the
    /// branches then switch on only what applies, so parts left active by one entry do not carry
    /// over to the next.
    /// </summary>
    public void UpdateLabel(bool _force = false)
    {
        int r = realIndex;
        if (r != lastIndex || _force)
        {
            string info = string.Empty;
            extra = string.Empty;
            bool priceBg = false;
            bool aditional = false;
            bool desc = false;
            Color desc3_color = desc3_color1;
            SetSkills();
            // The -1 entry hides the label background, so it is switched back on at the start of
            // each rebuild.
            labelBackground.gameObject.SetActive(true);
            descripcion3b.gameObject.SetActive(false);
            descripcion4.gameObject.SetActive(false);
            descripcion5.gameObject.SetActive(false);
            descripcion6.gameObject.SetActive(false);
            descri.gameObject.SetActive(false);
            clock.gameObject.SetActive(false);
            sfacebook.SetActive(r == 35 && Stats.doneFacebook);
            stwitter.SetActive((r == 36 && Stats.doneTwitter) || r == 34 || r == 33);
            // The share button is shown only for an available pet while neither social button is
            // active.
            share.gameObject.SetActive(r >= 0 && PetStats.PetAvailable(r) && !sfacebook.activeSelf && !stwitter.activeSelf);
            // Plays on every rebuild, including forced ones.
            Audio.instance.PlayQuick(Audio.Clips.Jackpot);
            nandd.SetActive(false);
            nandd2.SetActive(false);
            if (r >= 0)
            {
                mLabel.gameObject.SetActive(false);
                petLabel.gameObject.SetActive(true);
                petLabel2.gameObject.SetActive(true);
                sandp.SetActive(r == 1 && PetStats.PetAvailable(1));

                nandd.SetActive(r == 19 && PetStats.PetAvailable(19));
                nandd2.SetActive(r == 20 && PetStats.PetAvailable(20));
                // Title is the upper-cased name with the "MIIMO " prefix removed.
                petLabel.text = PetStats.GetName(r).ToUpper().Replace("MIIMO ", string.Empty);

                string farmInfo = PetStats.GetFarmText(r);


                PetStats.PetSkillPair[] sk = PetStats.GetIngameSkills(r);
                int hasLog = 0;
                // Pets with more than one in-game skill show two skill texts instead of the farm
                // text plus one; the second GetSkillText call then gets true instead of false.
                if (sk.Length > 1)
                {
                    farmInfo = PetStats.GetSkillText(r, false);
                    hasLog++;
                }

                info += farmInfo;
                info += "\n" + PetStats.GetSkillText(r, hasLog == 1);

                // Owned pet: normal materials are restored, then either the collect panel or the
                // level and timer panel is shown.
                if (PetStats.PetAvailable(r))
                {
                    pets[clampedCurrentPos].GetComponent<SpriteRenderer>().material = originalMaterialSprite;
                    labelBackground.material = originalMaterial;
                    desc3_color = desc3_color1;
                    if (PetStats.CollectAvailable(r))
                    {
                        collect.SetActive(true);
                        buy.SetActive(false);
                        level.SetActive(false);
                        aditional = true;
                        clock.gameObject.SetActive(false);
                        counterSoul.text = PetStats.GetReward(r).souls.ToString();

                        // A reward that includes pinatas shows the pinata icon and count in the
                        // second counter; otherwise it shows the rune icon with the feather
                        // amount.
                        bool pinata = PetStats.GetReward(r).pinatas > 0;

                        iconRune.gameObject.SetActive(!pinata);
                        iconPinata.gameObject.SetActive(pinata);

                        if (pinata)
                        {
                            counterFeather.text = PetStats.GetReward(r).pinatas.ToString();
                        }
                        else
                        {
                            counterFeather.text = PetStats.GetReward(r).feathers.ToString();
                        }


                        // Child 0 of the pet object is the exclamation marker created in Make.
                        pets[clampedCurrentPos].transform.GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        clock.gameObject.SetActive(PetStats.GetReward(r).time > 0);
                        clock.text = GetCounter(r);
                        pets[clampedCurrentPos].transform.GetChild(0).gameObject.SetActive(false);
                        level.transform.GetChild(1).gameObject.SetActive(false);
                        collect.SetActive(false);
                        buy.SetActive(false);
                        // The level panel appears only for pets whose maximum level is above 0,
                        // and aditional follows it so the matching description text is chosen.
                        level.SetActive(PetStats.PetMaxLevel(realIndex) != 0);
                        aditional = PetStats.PetMaxLevel(realIndex) != 0;
                        int currentLevel = PetStats.GetLevel(r);
                        for (int i = 0; i < 7; i++)
                        {
                            levelTokens[i].SetActive(i < currentLevel);
                        }
                        int maxLevel = PetStats.PetMaxLevel(r);
                        for (int j = 0; j < 7; j++)
                        {
                            levelTokensE[j].SetActive(j < maxLevel);
                        }
                        // Child 2 of the level panel is shown once the pet has reached a maximum
                        // level above 0.
                        level.transform.GetChild(2).gameObject.SetActive(currentLevel >= maxLevel && maxLevel > 0);

                        PetStats.Cost price = PetStats.GetCost(r);
                        // Only one currency is shown: souls when the cost has any, otherwise
                        // feathers. With both at 0 the whole price block is hidden.
                        bool usesSoul = price.souls > 0 ? true : false;
                        int finalPrice = usesSoul ? price.souls : price.feathers;

                        if (finalPrice > 0)
                        {
                            precioLevel.transform.parent.gameObject.SetActive(true);
                            precioLevel.transform.parent.GetChild(0).gameObject.SetActive(usesSoul);
                            precioLevel.transform.parent.GetChild(1).gameObject.SetActive(!usesSoul);
                            precioLevel.text = finalPrice.ToString();
                        }
                        else
                        {
                            precioLevel.transform.parent.gameObject.SetActive(false);
                        }

                    }
                }
                else
                {
                    // Locked pet: the sprite and label are greyscaled and its purchase options
                    // shown, with the confirmation (buy child 2) starting hidden.
                    pets[clampedCurrentPos].GetComponent<SpriteRenderer>().material = greyscaleMaterialSprite;
                    labelBackground.material = greyscaleMaterial;
                    desc3_color = desc3_color2;
                    PetStats.PetProductInfo iap = PetStats.GetProductInfo(r);
                    buy.transform.GetChild(2).gameObject.SetActive(false);
                    priceBg = SetupProduct(iap);
                    priceBg = false;
                    collect.SetActive(false);
                    level.SetActive(false);
                }
                // Entries 31 and 38 get the pulsing info button while locked. Entry 31 also gets
                // the download button and a description, with texts chosen by ownership.
                infoButton.SetActive((r == 31 && !PetStats.PetAvailable(31)) || (r == 38 && !PetStats.PetAvailable(38)));
                downloadHop.SetActive(r == 31);
                downloadHopText.text = PetStats.PetAvailable(31) ? Localization.GetText(58) : Localization.GetText(427);
                descri.gameObject.SetActive(r == 31);
                descri.text = PetStats.PetAvailable(31) ? Localization.GetText(440) : Localization.GetText(441);
                // Entries 35 and 36 override the text. Until the related social action is done,
                // the download button is reused for it; afterwards a shared text replaces the
                // description.
                if (r == 35)
                {
                    desc = false;
                    downloadHop.SetActive(!Stats.doneFacebook);
                    if (Stats.doneFacebook)
                    {
                        info = Localization.GetText(373);
                    }
                    else
                    {
                        downloadHopText.text = Localization.GetText(223);
                        info = Localization.GetText(308) + "\n" + Localization.GetText(224);
                    }
                }
                if (r == 36)
                {
                    desc = false;
                    downloadHop.SetActive(!Stats.doneTwitter);
                    if (Stats.doneTwitter)
                    {
                        info = Localization.GetText(373);
                    }
                    else
                    {
                        downloadHopText.text = Localization.GetText(226);
                        info = Localization.GetText(309) + "\n" + Localization.GetText(224);
                    }
                }
            }
            else
            {

                downloadHop.SetActive(false);
                mLabel.gameObject.SetActive(true);
                petLabel.gameObject.SetActive(false);
                petLabel2.gameObject.SetActive(false);
                sandp.SetActive(false);
                collect.SetActive(false);
                buy.SetActive(false);
                level.SetActive(false);
                labelBackground.material = originalMaterial;
                desc3_color = desc3_color1;
                if (r == -1)
                {
                    // The -1 entry shows only a title, without the label background.
                    labelBackground.gameObject.SetActive(false);
  
                    mLabel.text = Localization.GetText(230);

                }
                else if (r == -5)
                {
                    mLabel.text = Localization.GetText(361);
                    info = Localization.GetText(363) + "\n" + Localization.GetText(364);

                    priceBg = SetupProduct(Pack2Product());
                    priceBg = false;
                }
                else if (r == -6 || r == -7 || r == -8)
                {
                    // Rune slots: the amount fills the {0} placeholder in the description and also
                    // prefixes the title.
                    string amount = string.Empty;
                    switch (r)
                    {
                        case -6:
                            amount = "60";
                            break;
                        case -7:
                            amount = "150";
                            break;
                        case -8:
                            amount = "400";
                            break;
                    }


                    string format = Localization.GetText(385).Replace("{0}", amount);
                    mLabel.text = amount + " " + Localization.GetText(386);
                    info = format;

                    priceBg = SetupProductMiddle(RuneProduct(r));
                    priceBg = false;
                }
                else if (r == -4)
                {
                    mLabel.text = Localization.GetText(362);
                    info = Localization.GetText(365) + "\n" + Localization.GetText(366);

                    priceBg = SetupProduct(Pack1Product());
                    priceBg = false;
                }
            }
            // The extra line takes the description colour, desc3_color2 for locked pets and
            // desc3_color1 otherwise, as a rich-text tag of the form <color=#RRGGBB>.
            if (extra != string.Empty)
            {
                info += "\n" + "<color=#" + ColorUtility.ToHtmlStringRGB(desc3_color) + ">" + extra + "</color>";
            }
            // The visible description text is chosen from aditional, priceBg and desc, and all
            // four texts receive the same content.
            descripcion3b.gameObject.SetActive(aditional);
            descripcion4.gameObject.SetActive((priceBg && !desc && !aditional));
            descripcion5.gameObject.SetActive(desc);
            descripcion6.gameObject.SetActive((!priceBg && !desc && !aditional));
            descripcion3b.text = info;
            descripcion4.text = info;
            descripcion5.text = info;
            descripcion6.text = info;
        }
        // Recorded even when nothing was rebuilt, so the next call compares against the current
        // entry.
        lastIndex = r;
    }

    /// <summary>
    /// Product descriptors for the bundle slots: -4 uses PackYT and -5 uses Pack2.
    /// </summary>
    PetStats.PetProductInfo Pack1Product()
    {
        return new PetStats.PetProductInfo() { iap = true, product = Purchases.products[Purchases.Products.PackYT], prProduct = Purchases.Products.PackYT };
    }
    PetStats.PetProductInfo Pack2Product()
    {
        return new PetStats.PetProductInfo() { iap = true, product = Purchases.products[Purchases.Products.Pack2], prProduct = Purchases.Products.Pack2 };
    }
    /// <summary>
    /// -6, -7 and -8 map to Runes2, Runes3 and Runes4; any other value gives a descriptor with only
    /// iap set.
    /// </summary>
    PetStats.PetProductInfo RuneProduct(int _rindex)
    {
        PetStats.PetProductInfo ret = new PetStats.PetProductInfo();
        ret.iap = true;
        switch(_rindex)
        {
            case -6:
                ret.product = Purchases.products[Purchases.Products.Runes2];
                ret.prProduct = Purchases.Products.Runes2;
                break;
            case -7:
                ret.product = Purchases.products[Purchases.Products.Runes3];
                ret.prProduct = Purchases.Products.Runes3;
                break;
            case -8:
                ret.product = Purchases.products[Purchases.Products.Runes4];
                ret.prProduct = Purchases.Products.Runes4;
                
                break;
        }
        return ret;
    }

    /// <summary>
    /// Opens the purchase confirmation, buy child 2, only when the player can pay the soul price or
    /// cover runePrice with feathers.
    /// </summary>
    public void BuySoul()
    {
        Audio.instance.Play(Audio.Clips.Button);
        PetStats.PetProductInfo info = PetStats.GetProductInfo(realIndex);
        if ((info.soulPrice > 0 && Stats.souls >= info.soulPrice) || (info.runePrice > 0 && Stats.feathers >= info.runePrice))
        {
            {
                buy.transform.GetChild(2).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Repeats the affordability check from BuySoul at confirm time. On success the pet is bought
    /// and marked shiny; otherwise the confirmation is closed. RefreshInfo then updates the counter
    /// and the label in both cases.
    /// </summary>
    public void ConfirmBuy()
    {
        PetStats.PetProductInfo info = PetStats.GetProductInfo(realIndex);
        if ((info.soulPrice > 0 && Stats.souls >= info.soulPrice) || (info.runePrice > 0 && Stats.feathers >= info.runePrice))
        {
            
            Audio.instance.Play(Audio.Clips.ButtonBuy);
            PetStats.BuyPet(realIndex);
            ShineCurrent();
        }
        else
        {
            Audio.instance.Play(Audio.Clips.Button);
            buy.transform.GetChild(2).gameObject.SetActive(false);
        }
        RefreshInfo();
    }


    /// <summary>
    /// Fills the skill icons for the centred pet from its first two in-game skills. Each group
    /// below stands for one icon, and a group lights when either skill is in it, taking the next
    /// free slot with the icon of the group's first skill. A pet with Shield and Magnetism gets the
    /// ShieldRegen icon in slot 0 and the Magnetism icon in slot 1.
    /// </summary>
    void SetSkills()
    {
        if (realIndex < 0)
        {
            // Special slots show no skill icons.
            skillsImg[0].gameObject.SetActive(false);
            skillsImg[1].gameObject.SetActive(false);
            skillsImg[2].gameObject.SetActive(false);
            skillsImg[3].gameObject.SetActive(false);
            return;
        }

        int currentImage = 0;
        PetStats.PetSkillPair[] skills = PetStats.GetIngameSkills(realIndex);
        PetStats.PetSkills[][] skilId = new PetStats.PetSkills[][]
        {
            new PetStats.PetSkills[1] { PetStats.PetSkills.ExtraStars },
            new PetStats.PetSkills[1] { PetStats.PetSkills.ExtraRune },
            new PetStats.PetSkills[3] { PetStats.PetSkills.ShieldRegen, PetStats.PetSkills.Shield, PetStats.PetSkills.Dsimphony },
            new PetStats.PetSkills[1] { PetStats.PetSkills.StartShield },
            new PetStats.PetSkills[1] { PetStats.PetSkills.SpecialFever },
            new PetStats.PetSkills[3] { PetStats.PetSkills.Thunder, PetStats.PetSkills.KillEnemies, PetStats.PetSkills.Dsimphony },
            new PetStats.PetSkills[2] { PetStats.PetSkills.Wings, PetStats.PetSkills.Dsimphony },
            new PetStats.PetSkills[2] { PetStats.PetSkills.Magnetism, PetStats.PetSkills.Dsimphony },
            new PetStats.PetSkills[1] { PetStats.PetSkills.FinalDash },
            new PetStats.PetSkills[1] { PetStats.PetSkills.StartDash },
            new PetStats.PetSkills[3] { PetStats.PetSkills.Lucky, PetStats.PetSkills.Naishys, PetStats.PetSkills.Presents },
            new PetStats.PetSkills[1] { PetStats.PetSkills.ExtraPoints },
            new PetStats.PetSkills[1] { PetStats.PetSkills.NoGreenFire },
            new PetStats.PetSkills[1] { PetStats.PetSkills.Presents },
            new PetStats.PetSkills[1] { PetStats.PetSkills.SpreadLove },
            new PetStats.PetSkills[10] { PetStats.PetSkills.Polymorph, PetStats.PetSkills.TurnStars, PetStats.PetSkills.Clouds, PetStats.PetSkills.Sweets, PetStats.PetSkills.Hallomorph, PetStats.PetSkills.SpreadLove, PetStats.PetSkills.TurnHearts, PetStats.PetSkills.TurnCookies, PetStats.PetSkills.SpreadLove, PetStats.PetSkills.Naishys }
        };

        // A skill listed in several groups, such as Dsimphony, lights every group that contains
        // it, and each group takes its own slot.
        foreach (PetStats.PetSkills[] j in skilId)
        {
            bool found = false;
            foreach (PetStats.PetSkills k in j)
            {
                if (skills.Length > 0)
                    if (k == skills[0].skill || (skills.Length > 1 && skills[1].skill == k))
                        found = true;
            }
            if (found)
            {


                skillsImg[currentImage].gameObject.SetActive(true);
                skillsImg[currentImage].transform.GetChild(1).GetComponent<Image>().sprite = StoreGeneral.instance.hudPetSkills[(int)j[0]];
                currentImage++;
            }
        }
        // Hides every slot from currentImage onward.
        for (int i = 0; i < skillsImg.Length; i++)
        {
            if (currentImage < i + 1)
            {
                skillsImg[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Starts a store purchase for the centred entry. Bundle and rune slots replace the descriptor
    /// from GetProductInfo with their fixed products.
    /// </summary>
    public void Purchase()
    {
        Audio.instance.Play(Audio.Clips.Button);
        PetStats.PetProductInfo pr = PetStats.GetProductInfo(realIndex);
        if (realIndex == -4)
        {
            pr = Pack1Product();
        }
        if (realIndex == -5)
        {
            pr = Pack2Product();
        }
        if (realIndex == -6 || realIndex == -7 || realIndex == -8)
        {
            pr = RuneProduct(realIndex);
        }
        Purchases.Purchase(pr.prProduct);
    }

    /// <summary>
    /// Price layout for rune slots, using only the middle price block (child 3). It shows the store
    /// price once the product is initialized; otherwise it sets a localized extra line. Returns
    /// whether a price was shown.
    /// </summary>
    bool SetupProductMiddle(PetStats.PetProductInfo _info)
    {
        bool ok = false;
        buy.SetActive(true);
        buy.transform.GetChild(0).gameObject.SetActive(false);//f
        buy.transform.GetChild(1).gameObject.SetActive(false);//m
        buy.transform.GetChild(3).gameObject.SetActive(false);//m
        bool iOSavailable = _info.product.initialized;
        {
            if (iOSavailable)
            {
                Product p = _info.product;
                buy.transform.GetChild(3).gameObject.SetActive(true);//m
                buy.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = p.price;
                ok = true;
            }
            else
            {

                extra = Localization.GetText(170);
                buy.transform.GetChild(3).gameObject.SetActive(false);//m
            }
        }
        return ok;
    }

    /// <summary>
    /// Fills the buy panel for a pet or bundle and sets the extra line. Child 0 holds an in-game
    /// price with a soul or rune icon. Child 1 holds the store price when iap is set and the
    /// product is initialized. Returns true if either price was shown.
    /// </summary>
    bool SetupProduct(PetStats.PetProductInfo _info)
    {
        bool ok = false;
        buy.SetActive(true);
        buy.transform.GetChild(1).gameObject.SetActive(false);//m
        buy.transform.GetChild(3).gameObject.SetActive(false);
        if (_info.soulPrice > 0)
        {
            buy.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = _info.soulPrice.ToString();
            buy.transform.GetChild(0).gameObject.SetActive(true);
            buy.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            buy.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
            ok = true;
        }
        else if (_info.runePrice > 0)
        {
            buy.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = _info.runePrice.ToString();
            buy.transform.GetChild(0).gameObject.SetActive(true);
            buy.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            buy.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
            ok = true;
        }
        else
        {
            buy.transform.GetChild(0).gameObject.SetActive(false);
        }
        // Whether the centred entry is one of the pinata pets, which changes the wording of the
        // extra line.
        bool isPinata = false;
        foreach (int i in PetStats.GetPinataPets())
        {
            isPinata = isPinata || i == realIndex;
        }
        if (_info.iap)
        {
            bool iOSavailable = _info.product.initialized;
            {
                {
                    if (iOSavailable)
                    {
                        Product p = _info.product;
                        buy.transform.GetChild(1).gameObject.SetActive(true);
                        buy.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                        buy.transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
                        buy.transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
                        // The store price is coloured red, and priceNC is written into child 2 of
                        // the same block.
                        buy.transform.GetChild(1).GetChild(1).GetComponent<Text>().text = p.price;
                        buy.transform.GetChild(1).GetChild(1).GetComponent<Text>().color = Color.red;
                        buy.transform.GetChild(1).GetChild(2).GetComponent<Text>().text = _info.product.priceNC;

                        ok = true;
                    }
                    else
                    {

                        extra = Localization.GetText(170);
                        buy.transform.GetChild(1).gameObject.SetActive(false);//m
                    }
                }
            }
        }
        else
        {
            buy.transform.GetChild(1).gameObject.SetActive(false);//m
        }
        // Later assignments to extra replace earlier ones: a pet gets a default line, a non-empty
        // spText replaces it, and an achievement requirement replaces both.
        if (realIndex >= 0)
        {
            if (isPinata)
            {
                extra = Localization.GetText(306);
            }
            else
            {
                extra = Localization.GetText(305);
            }
        }

        if (_info.spText != null && _info.spText != string.Empty)
        {
            extra = _info.spText;
            // For pets that are not pinata pets, the default line is appended after spText.
            if (!isPinata)
            {
                extra += (extra == string.Empty ? string.Empty : "\n") + Localization.GetText(305);
            }
        }

        if (_info.achievement != 0)
        {
            // Days-played achievements show how many days are left; the others show progress as a
            // floored percentage, so 0.427 becomes 42%.
            if (Achievements.achievements[_info.achievement].value == MissionManagement.Values.DaysPlayed)
            {
                extra = Achievements.achievements[_info.achievement].TypeToDescription() + " <color=#2E9C9C>(" + Localization.GetText(407).Replace("{0}", Achievements.achievements[_info.achievement].NumLeft().ToString()) + ")</color> ";
            }
            else
            {
                extra = Achievements.achievements[_info.achievement].TypeToDescription() + " <color=#2E9C9C>(" + Mathf.FloorToInt(Achievements.achievements[_info.achievement].GetPercent() * 100).ToString() + "%)</color> ";
            }

            if (isPinata)
            {
                extra += Localization.GetText(312);
            }
            else
            {
                extra += (extra == string.Empty ? string.Empty : "\n") + Localization.GetText(305);
            }

        }

        return ok;
    }

    /// <summary>
    /// Collects the reward of the centred entry, because index is the value PickPet set this frame.
    /// seconds is reset so Update's per-second check runs again on the next frame.
    /// </summary>
    public void Collect()
    {
        seconds = -1;
        Audio.instance.Play(Audio.Clips.Prize);
        Vector3 toMove = pets[order.IndexOf(index)].transform.position;
        toMove.z = 0;
        // The effect spawns at the pet's position flattened to z 0. It is the rune-themed one when
        // the reward has feathers, otherwise the star-themed one.
        PoolMaster.Spawn("Entities", PetStats.GetReward(index).feathers > 0 ? "runes_party" : "stars_party", toMove, Quaternion.Euler(-90, 0, 0));
        PetStats.Collect(index);
        PetStats.CheckNotification();
        UpdateLabel(true);
    }

}
