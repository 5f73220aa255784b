/*
 * Equips the pet currently shown in the pet select panel when the button is clicked, then saves.
 */
using UnityEngine;

namespace PetSelect
{
    /// <summary>
    /// 出战按钮：装备当前显示的宠物
    /// </summary>
    public class Fight : MonoBehaviour
    {
        void Awake()
        {
            EventTriggerListener.Get(gameObject).SetEventHandle(EnumTouchEventType.OnClick, GotoFight);
        }

        public void GotoFight(GameObject _listener, object _args, params object[] _params)
        {
            // Uses the panel's temporary selection, so this equips whatever is displayed at the
            // moment of the click.
            int petI = UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum;
            // 未拥有的宠物不能出战
            if (Data.self.savePetLevels[petI] <= 0)
            {
                return;
            }
            Data.self.savePetI = petI;
            Data.self.SetSaveData();
        }
    }
}
