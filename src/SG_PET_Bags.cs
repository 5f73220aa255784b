/*
 * Decides which pack button, super pack or pet pack, to show, or none, refreshing on enable and
 * whenever a purchase calls showBtn.
 */
using UnityEngine;

public class SG_PET_Bags : MonoBehaviour {
    public Transform sgbtnTF;
    public Transform petbtnTF;

	void OnEnable () {
        showBtn();
	}

    //显示相关按钮
    public void showBtn()
    {
        // Both buttons are hidden first, so at most one is shown after each call.
        sgbtnTF.gameObject.SetActive(false);
        petbtnTF.gameObject.SetActive(false);
        
        // No pack button appears before savePassChapterI reaches 2.
        if (Data.self.savePassChapterI < 2)
        {
            return;
        }

        // The super pack is offered first; the pet pack appears only after it is bought. For
        // example chapter 3, super pack bought, pet pack not bought shows only the pet button.
        if (!Data.self.saveSuperbigBag)
        {
            sgbtnTF.gameObject.SetActive(true);
        }
        else if (!Data.self.savePetBag)
        {
            petbtnTF.gameObject.SetActive(true);
        }
    }


}
