/*
 * Popup that shows one gift option chosen by a numeric index and buys it through Payment. SetPopUp
 * hides every option, stores the index and success callback, and activates the single matching
 * child object. Buy later sends the stored index as the purchase id together with the stored
 * callback, so SetPopUp must run before Buy. Exit hides everything again.
 */
using UnityEngine;

public class PopupGiftPanel : MonoBehaviour 
{
    public GameObject[] goGold;
    public GameObject[] goDiamond;
    public GameObject goAkake;
    public GameObject[] goPet;
    public GameObject[] goWeapon;
    public GameObject[] goRole;
    /// <summary>
    /// Doubles as the purchase id sent to Payment.self.SetBuy.
    /// </summary>
    private int giftIndex;
    private System.Action actionSuccess;

	void Start () 
    {
		
	}

    public void SetPopUp(int index, System.Action succeedAction)
    {
        // Clears options left over from an earlier popup so only one shows.
        CloseAll();
        giftIndex = index;
        actionSuccess = succeedAction;
        gameObject.SetActive(true);
        // Indexes map onto array slots: 1-2 gold, 3-5 diamond, 10 the single goAkake object, 11-15
        // pet, 18-20 weapon, 24-26 role. For example index 13 shows goPet[2].
        switch (index)
        {
            case 1:
                goGold[0].SetActive(true);
                break;
            case 2:
                goGold[1].SetActive(true);
                break;
            case 3:
                goDiamond[0].SetActive(true);
                break;
            case 4:
                goDiamond[1].SetActive(true);
                break;
            case 5:
                goDiamond[2].SetActive(true);
                break;

            case 10:
                goAkake.SetActive(true);
                break;

            case 11:
                goPet[0].SetActive(true);
                break;
            case 12:
                goPet[1].SetActive(true);
                break;
            case 13:
                goPet[2].SetActive(true);
                break;
            case 14:
                goPet[3].SetActive(true);
                break;
            case 15:
                goPet[4].SetActive(true);
                break;

            case 18:
                goWeapon[0].SetActive(true);
                break;
            case 19:
                goWeapon[1].SetActive(true);
                break;
            case 20:
                goWeapon[2].SetActive(true);
                break;

            case 24:
                goRole[0].SetActive(true);
                break;
            case 25:
                goRole[1].SetActive(true);
                break;
            case 26:
                goRole[2].SetActive(true);
                break;

            // Any other index, such as 0, 7 or 21, hides the popup again right after it was
            // activated.
            default:
                gameObject.SetActive(false);
                break;
        }
    }

    void CloseAll()
    {
        foreach (GameObject item in goGold)
        {
            item.SetActive(false);
        }

        foreach (GameObject item in goDiamond)
        {
            item.SetActive(false);
        }

        goAkake.SetActive(false);

        foreach (GameObject item in goPet)
        {
            item.SetActive(false);
        }

        foreach (GameObject item in goWeapon)
        {
            item.SetActive(false);
        }

        foreach (GameObject item in goRole)
        {
            item.SetActive(false);
        }

    }

    public void Exit()
    {
        CloseAll();
        gameObject.SetActive(false);
    }

    public void Buy()
    {
        // Uses whatever index and callback the latest SetPopUp stored.
        Payment.self.SetBuy(giftIndex, actionSuccess);
    }
    
}
