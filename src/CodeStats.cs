/*
 * Redeems promo codes through PromoCodeServer and applies the granted rewards. Redeem sends a
 * code, and the server's success or failure events, subscribed in Initialize, update the code
 * popup if it is open. A success id is then either handed to Purchases as a store SKU or read as
 * reward pairs.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CodeStats {
	private static Dictionary<string, int> akw;

    private static bool doPet = false;

    public static void Initialize() {
        PromoCodeServer.instance.OnCodeRedeemSuccess += Success;
        PromoCodeServer.instance.OnCodeRedeemFailure += Failure;
    }

    public static void Redeem(string _code) {
        Debug.Log("SEND CODE: " + _code);
        PromoCodeServer.instance.RedeemPromoCode(_code);
    }

    public static void Success(string _id) {
        Debug.Log("CODE SUCCESS: " + _id);
        if(StoreGeneral.instance.m_code != null && StoreGeneral.instance.code_C.isActiveAndEnabled)
            StoreGeneral.instance.code_C.Success();
        ProcessCode(_id);
    }

    public static void Failure(string _message) {
        Debug.Log("CODE FAILURE: " + _message);
        if(StoreGeneral.instance.m_code != null && StoreGeneral.instance.code_C.isActiveAndEnabled)
            StoreGeneral.instance.code_C.Failure();
    }

    private static void ProcessCode(string _code) {
        string[] stringLoca = Purchases.SkuList();
        foreach(string s in stringLoca) {
            if(s == _code) {
                Purchases.ProcessCode(_code);
                return;
            }
        }
        // Ids that are not SKUs are read as type_amount pairs. For example, "coins_100_runes_5"
        // adds 100 souls and 5 feathers, and an unpaired last token is dropped.
        doPet = false;
        string[] sp = _code.Split('_');
        for(int i = 0; i < (sp.Length/2); i++) {
            ProcessLine(sp[i*2], sp[i*2+1]);
        }
        if(doPet && StoreGeneral.instance.m_meemos != null && StoreGeneral.instance.meemos_C.gameObject.activeSelf) {
            StoreGeneral.instance.meemos_C.UpdateLabel(true);
            StoreGeneral.instance.meemos_C.Make(true, false);
        }
    }

    private static void ProcessLine(string _type, string _num) {
        int amount = 0;
        // A non-numeric amount leaves 0, and unknown types are ignored. "iap" passes the raw text
        // to Purchases.ProcessCode.
        int.TryParse(_num, out amount);
        switch(_type) {
            case "coins":
                Stats.AddSouls(amount);
                break;
            case "runes":
                Stats.AddFeathers(amount);
                break;
            case "pinatas":
                Stats.AddPinata(amount, true);
                break;
            case "pet": 
                PetCode(amount);
				break;
            case "iap":
                Purchases.ProcessCode(_num);
                break;
        }
    }

    /// <summary>
    /// Sets doPet so ProcessCode refreshes the meemos screen once, after all pairs are applied.
    /// </summary>
    private static void PetCode(int _pet) {
        doPet = true;
        PetStats.PurchaseEgg(_pet);
		PetStats.announcePet = _pet;
		PetStats.announcePetNew = true;
        StoreGeneral.instance.meemos_C.DoShine(_pet);
    }
}
