/*
 * Runs the per-character colour editor with three layers of 18 colour buttons each, so a colour's
 * global index is layer * 18 + button; for example, button 5 on layer 2 is 41. That index looks up
 * an achievement that must be completed to unlock the colour, unless the colour is the character's
 * default, in the IColorsNavidad set, or Stats.allColors is true. SelColor applies an unlocked
 * colour through Texturizer, or else opens a hint box with the achievement's description and
 * progress. Update pulses buttons and layer tabs for colours listed in colorAnnounce2 and reacts
 * when Home.character changes. Show and Back_ hand control to and from the store and home screens.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EditorSection : Section
{
    /// <summary>
    /// Lazily collects child buttons named "0" to "17", so button index i is the child named i.
    /// </summary>
    private Transform[] cButtons
    {
        get
        {
            if (m_cButtons == null)
            {
                m_cButtons = new Transform[18];
                for (int i = 0; i < 18; i++)
                {
                    m_cButtons[i] = transform.Find(i.ToString());
                }
            }
            return m_cButtons;
        }
        set
        {
            m_cButtons = value;
        }
    }

    private bool m_fromHome;
    private int layer;
    private bool mode = true;
    private bool changed;
    private int cooldown;

    public static bool fromHome = false;

    private Transform[] m_cButtons;

    /// <summary>
    /// Entry i of IColorsNavidad is a button index on layer i % 3; for example, entry 4 with value
    /// 7 matches global index 7 + 18 = 25. It returns true if any entry matches.
    /// </summary>
    public static bool IsColorNavidad(int _color)
    {
        bool found = false;
        int[] colorN = Texturizer.IColorsNavidad();
        for (int i = 0; i < colorN.Length; i++)
        {
            found = found || (_color == colorN[i] + 18 * (i % 3));
        }

        return found;
    }

    public void SelColor(int _color)
    {
        // cooldown is set to 3 after each apply and counts down once per frame in Update, so taps
        // in the next few frames are ignored.
        if (cooldown>0)
        {
            return;
        }
        bool nav = IsColorNavidad(layer*18+_color);
        // Uses the same unlock rules as Refresh, so a button without the lock overlay always
        // applies here.
        if (Achievements.achievements[Achievements.colors[layer * 18 + _color]].GetCompleted() || Texturizer.IColors()[(int)Home.character * 3 + layer] == _color || Stats.allColors || nav)
        {
            bool forceApply = false;
            // For this character on layer 0, tapping colour 3 when 3 is already set toggles wrath
            // mode, and any other colour turns it off; forceApply forces a reapply even when the
            // colour is unchanged, so the toggle shows up.
            if (layer == 0 && Home.character == Home.Character.Wrath)
            {
                if(_color == 3 && Texturizer.instance.configs.prefs[0].content == 3)
                {
                    Texturizer.instance.wrathMode = !Texturizer.instance.wrathMode;
                }
                else if(_color != 3)
                {
                    Texturizer.instance.wrathMode = false;
                }
                forceApply = true;
            }
            // Reapplies only when the stored colour differs or wrath handling forces it; changed
            // records a real colour change only.
            if (forceApply||Texturizer.instance.configs.prefs[(int)Home.character * 3 + layer].content != _color)
            {
                int prev = Texturizer.instance.configs.prefs[(int)Home.character * 3 + layer].content;
                bool ch = (prev != _color);
                changed = changed || ch;
                textBox.gameObject.SetActive(false);
                Texturizer.instance.SetConfig((int)Home.character, layer, _color);
                Texturizer.instance.DoMain((int)Home.character);
                // The button clicked is passed into _color, which is taken to be a button index
                // from 0 to 17, so the colour index is used as a button slot.
                cooldown = 3;
            }
            // Removing the index stops this colour's pulse in Update and clears it from the
            // announcement list saved in Back_.
            if (Achievements.colorAnnounce2.Contains(layer * 18 + _color))
            {
                Achievements.colorAnnounce2.Remove(layer * 18 + _color);
            }
        }
        else
        {
            MakeBox(_color);
        }
    }
    /// <summary>
    /// Does nothing when the requested state already matches mode, unless _force is set; Show
    /// forces it because mode may be stale. Child 5 is shown only if this opening came from home.
    /// </summary>
    private void SetVisible(bool _mode, bool _force=false)
    {
        if(_mode != mode||_force)
        {
            transform.GetChild(0).gameObject.SetActive(_mode);
            transform.GetChild(1).gameObject.SetActive(_mode);
            transform.GetChild(2).gameObject.SetActive(_mode);
            transform.GetChild(3).gameObject.SetActive(_mode);
            transform.GetChild(4).gameObject.SetActive(_mode);
            transform.GetChild(5).gameObject.SetActive(_mode&&m_fromHome);
            foreach (Transform t in cButtons)
            {
                t.gameObject.SetActive(_mode);
            }
            mode = _mode;
        }
    }
    private Transform m_textBox;
    private Transform textBox
    {
        get
        {
            if (m_textBox == null)
            {
                m_textBox = transform.Find("textBox");
            }
            return m_textBox;
        }
        set { }
    }
    /// <summary>
    /// Places the hint box on the locked button, with its bubble shifted 77 units toward the centre
    /// (left for buttons with x &gt; 0). Progress is GetPercent * 100 rounded, so 0.456 shows as
    /// "46%".
    /// </summary>
    private void MakeBox(int _index)
    {
        textBox.gameObject.SetActive(true);
        string message = Achievements.achievements[Achievements.colors[layer*18+_index]].TypeToDescription();
        string percent = (Achievements.achievements[Achievements.colors[layer * 18 + _index]].GetPercent()*100f).ToString("0")+"%";
        textBox.GetChild(0).localPosition = new Vector3((cButtons[_index].localPosition.x > 0 ? -77f : 77f), textBox.GetChild(0).localPosition.y, textBox.GetChild(0).localPosition.z);
        textBox.localPosition = cButtons[_index].localPosition;
        textBox.GetChild(0).GetChild(0).GetComponent<Text>().text = message.ToString();
        textBox.GetChild(0).GetChild(1).GetComponent<Text>().text = percent.ToString();
    }
    public void SelLayer(int _layer)
    {
        textBox.gameObject.SetActive(false);
        layer = _layer;
        Refresh();
    }
    private int lastUser;
    /// <summary>
    /// A change of Home.character closes any hint, refreshes locks and reapplies visibility for the
    /// new character. The pulse scale is Lerp(0.9, 1.1, PingPong(time * 2, 1)), which is one full
    /// grow-and-shrink cycle per second. Nothing pulses when all colours are owned.
    /// </summary>
    void Update()
    {
        if (cooldown > 0) cooldown--;
        if ((int)Home.character != lastUser)
        {
            textBox.gameObject.SetActive(false);
            Refresh();
            if (changed)
            {
                changed = false;
            }
            lastUser = (int)Home.character;
            SetVisible(Stats.CharacterUnlocked((int)Home.character));
        }

        for(int i = 0; i < 18; i++)
        {
            bool greaterLayout = false;
            for (int canv = 0; canv < Achievements.colorAnnounce2.prefs.Count; canv++)
            {
                if (Achievements.colorAnnounce2.prefs[canv].content == layer * 18 + i)
                {
                    greaterLayout = true;
                }
            }
            greaterLayout = greaterLayout && !Stats.allColors;
            cButtons[i].localScale = Vector3.one * (greaterLayout ? Mathf.Lerp(.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2f, 1f)) : 1f);
        }
        // Children 0 to 2 are the layer tabs; a tab pulses when an announced colour falls in its
        // range i * 18 to i * 18 + 17 and it isn't the current layer.
        for(int i = 0; i < 3; i++)
        {
            bool greaterLayout = false;
            for (int canv = 0; canv < Achievements.colorAnnounce2.prefs.Count; canv++)
            {
                if (Achievements.colorAnnounce2.prefs[canv].content>=i*18&&Achievements.colorAnnounce2.prefs[canv].content<(i+1)*18)
                {
                    greaterLayout = (i!=layer);
                }
            }
            greaterLayout = greaterLayout && !Stats.allColors;
            transform.GetChild(i).localScale = Vector3.one * (greaterLayout ? Mathf.Lerp(.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2f, 1f)) : 1f);
        }
    }
    /// <summary>
    /// Pairs the regular colours product with its offer product; Buy purchases only the regular
    /// one.
    /// </summary>
    private PetStats.PetProductInfo ColorsProduct()
    {
        return new PetStats.PetProductInfo()
        {
            iap=true,
            product = Purchases.products[Purchases.Products.Colors],
            offerProduct = Purchases.products[Purchases.Products.ColorsOffer],
            prProduct = Purchases.Products.Colors,
            prOfferProduct = Purchases.Products.ColorsOffer
        };
    }
    public void Play()
    {
        StoreGeneral.instance.home.Play();
    }
    public void Share()
    {
        StoreGeneral.instance.home.Pic();
    }
    public void Buy()
    {
        Audio.instance.Play(Audio.Clips.Button);
        PetStats.PetProductInfo pInfo = ColorsProduct();
        Purchases.Products prod = pInfo.prProduct;
        Purchases.Purchase(prod);
    }
    private GameObject buy;
    /// <summary>
    /// The purchase panel is hidden when all colours are owned or the regular product isn't
    /// initialized. Otherwise its price goes into child 1 in red.
    /// </summary>
    public void SetPurchase()
    {
        if(buy == null)
        {
            buy = transform.Find("purchase").gameObject;
        }
        if (Stats.allColors)
        {
            buy.SetActive(false);
            return;
        }
        PetStats.PetProductInfo pInfo = ColorsProduct();
        bool normPrice = pInfo.product.initialized;
        if (normPrice)
        {
            Product p = pInfo.product;
            buy.SetActive(true);
            buy.transform.GetChild(0).gameObject.SetActive(false);
            buy.transform.GetChild(2).gameObject.SetActive(false);
            buy.transform.GetChild(3).gameObject.SetActive(false);
            buy.transform.GetChild(4).localPosition = new Vector3(4f, -51.8f, 0);
            buy.transform.GetChild(1).GetComponent<Text>().text = p.price;
            buy.transform.GetChild(1).GetComponent<Text>().color = Color.red;
            buy.transform.GetChild(2).GetComponent<Text>().text = pInfo.product.priceNC;
        }
        else
        {
            buy.SetActive(false);
        }
    }
    public override void Show()
    {
        // Copies the static fromHome flag and clears it, so the flag applies only to this one
        // opening.
        m_fromHome = fromHome;
        fromHome = false;
        // Calls base.Show and hides the general bar only when the section isn't already active.
        if (!gameObject.activeSelf)
        {
            base.Show();
            StoreGeneral.instance.general.Hide();
        }
        Refresh();
        lastUser = (int)Home.character;
        textBox.gameObject.SetActive(false);
        SetPurchase();
        SetVisible(Stats.CharacterUnlocked((int)Home.character),true);
        AnalyticsSS.DoEvent("firsteditor");
    }
    /// <summary>
    /// Restores the initial colours on all three layers, turns wrath mode back on for Wrath,
    /// redraws and saves.
    /// </summary>
    public void Reset()
    {
        textBox.gameObject.SetActive(false);
        if (Home.character == Home.Character.Wrath)
        {
            Texturizer.instance.wrathMode = true;
        }
        Texturizer.instance.InitialColors((int)Home.character, 0);
        Texturizer.instance.InitialColors((int)Home.character, 1);
        Texturizer.instance.InitialColors((int)Home.character, 2);
        Texturizer.instance.DoMain((int)Home.character);
        Texturizer.instance.SaveColors();
    }

    /// <summary>
    /// When the editor was opened from ColorPopup, it hides home and runs LevelRewardPopup.Check.
    /// Otherwise it steps back through StoreGeneral and restores the general bar and home. Both
    /// routes clear the entry flags and save announcements.
    /// </summary>
    public void Back_()
    {
        Hide();
        StoreGeneral.instance.home.Hide();
        if (ColorPopup.fromPopup)
        {
            StoreGeneral.instance.home.Hide();
            LevelRewardPopup.Check();
            StoreGeneral.instance.home.editor = false;
        }
        else
        {
            StoreGeneral.instance.Back();
            StoreGeneral.instance.home.editor = false;
            StoreGeneral.instance.general.Show();
            StoreGeneral.instance.home.Refresh();
        }
        ColorPopup.fromPopup = false;
        fromHome = false;
        AnalyticsSS.SendColors((int)Home.character);
        Achievements.SaveAnnounce();
    }

    /// <summary>
    /// Child 0 of each tab marks the current layer, and child 1 of each button is its lock overlay.
    /// The character's default colour on this layer is never locked.
    /// </summary>
    public void Refresh()
    {
        transform.GetChild(0).GetChild(0).gameObject.SetActive(layer == 0);
        transform.GetChild(1).GetChild(0).gameObject.SetActive(layer == 1);
        transform.GetChild(2).GetChild(0).gameObject.SetActive(layer == 2);
        for (int i = 0; i < 18; i++)
        {
            bool off = (!Stats.allColors && !Achievements.achievements[Achievements.colors[layer * 18 + i]].GetCompleted() && !IsColorNavidad(layer * 18 + i));
            if (Texturizer.IColors()[(int)Home.character * 3 + layer] == i)
            {
                off = false;
            }
            cButtons[i].GetChild(1).gameObject.SetActive(off);
        }
    }
}
