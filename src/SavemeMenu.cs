/*
 * Revive offer after a run ends. It offers a free revive (video, or noAds), a feather-paid revive,
 * or both, and declines at once when neither is possible. revivePrice derives the cost from
 * Control's restart count, and Show picks and lays out the options. Update animates them and maps
 * the Fire buttons to pay or decline. PayFeathers and Over close the menu and hand control back to
 * Control.
 */
using UnityEngine;
using UnityEngine.UI;

public class SavemeMenu :  Section {

    /// <summary>
    /// Cost doubles per restart used, 2^restarts with a minimum of 1, and a used free restart is
    /// not counted: restarts 3 with free_restart gives 4. Without a free restart, noAds makes the
    /// price 0.
    /// </summary>
    int revivePrice
    {
        get
        {
            int value = Control.instance.restarts;
            if (Control.instance.free_restart && value > 0)
            {
                value--;
            }
            else if (!Control.instance.free_restart && Stats.noAds)
            {
                return 0;
            }

            int credits = Mathf.Clamp(Mathf.FloorToInt(Mathf.Pow(2, value)), 1, int.MaxValue);
            
            return credits;
        }
    }

    public override void Hide ()
	{
		base.Hide();
	}

    GameObject savemeFree, saveme1;

    Vector3 posi1, posi2;

    bool modeFree = false;

	public override void Show()
	{
        // The free revive is offered only before any restart, with a video ready and a connection,
        // or with noAds.
        bool free = Control.instance.restarts == 0 && !Control.instance.free_restart && (((Publi.videoDisponible && Application.internetReachability != NetworkReachability.NotReachable) || Stats.noAds));
        modeFree = free;

        int compare = revivePrice;
        bool payfeathers = compare <= Stats.feathers;
        // Paying is offered only when affordable and the price is at most 128.
        payfeathers = payfeathers && !(compare > 128);
        if (!payfeathers && !free)
        {
            Over();
            return;
        }

        StoreGeneral.instance.hud.Hide();

        if (savemeFree == null)
        {
            savemeFree = transform.Find("saveme_free").gameObject;
            saveme1 = transform.Find("saveme1").gameObject;
            posi1 = savemeFree.transform.position;
            posi2 = saveme1.transform.position;
        }

        savemeFree.SetActive(free && !Stats.noAds);
        saveme1.SetActive(payfeathers);
        transform.Find("total_feather").gameObject.SetActive(payfeathers);

        // With both options visible, the cached side-by-side positions are used; with one, it
        // moves to world x 0.
        if (payfeathers && free && !Stats.noAds)
        {
            savemeFree.transform.position = posi1;
            saveme1.transform.position = posi2;
        }
        else
        {
            savemeFree.transform.position = new Vector3(0, posi1.y, posi1.z);
            saveme1.transform.position = new Vector3(0, posi2.y, posi2.z);
        }

        saveme1.transform.Find("price").GetComponent<Text>().text = compare.ToString(); 
		base.Show ();
	}

    public void Update()
    {
        #region touch
        if (Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire3"))
        {
            // The Fire buttons pay when the price is below 10 and decline otherwise.
            if (revivePrice < 10)
            {
                PayFeathers();
            }
            else
            {
                Over();
            }
        }
        #endregion

        if(rtFree==null)
        {
            rtFree = transform.Find("saveme_free/text2").GetComponent<RectTransform>();
            rt1 = transform.Find("saveme1/price").GetComponent<RectTransform>();

            feathersC = transform.Find("total_feather/text").GetComponent<Text>();
        }

        feathersC.text = Stats.feathers.ToString();

        GameObject current = modeFree ? savemeFree : saveme1;
        current.transform.localScale = Vector3.one * Mathf .Lerp(.9f,1.1f,Mathf.PingPong(Time.timeSinceLevelLoad*1.5f,1f));

        Vector2 posi = rtFree.offsetMax;
        // The label's right edge grows with text length, reaching 45 at 9 characters; a
        // one-character price puts rt1 at −19 + 64/9 ≈ −11.9.
        posi.x = Mathf.Lerp(-27.6f,45f,rtFree.GetComponent<Text>().text.Length/9f);
        rtFree.offsetMax = posi;

        posi = rt1.offsetMax;
        posi.x = Mathf.Lerp(-19, 45f, rt1.GetComponent<Text>().text.Length / 9f);
        rt1.offsetMax = posi;
    }

    RectTransform rtFree,rt1,rt2;

    Text feathersC;

	public void FreeRestart()
	{
        // Plays a video only if the free restart is unused and one is ready.
        bool videoAviable = (!Control.instance.free_restart && Publi.videoDisponible);
        if (videoAviable)
        {
            string type = Publi.VerVideo();
            AnalyticsSS.SaveMeFree(type);
        }
	}
	public void PayFeathers()
	{
        int price = revivePrice;
        // A price of 0 grants the revive without charging; otherwise feathers are deducted when
        // there are enough, and nothing happens if there are not.
        if (price == 0)
        {
            Control.instance.PickFreeRevive();
            StoreGeneral.instance.jackpot_C.Show();
            Hide();
            AnalyticsSS.SaveMe();
            return;
        }
        else if (Stats.feathers >= price)
        {
            Stats.AddFeathers(-1 * price);
			StoreGeneral.instance.jackpot_C.Show ();
			Hide ();

            AnalyticsSS.SaveMe();
        }
    }

    public void Over()
    {
        Hide();
        Control.instance.Decline();
    }

}
