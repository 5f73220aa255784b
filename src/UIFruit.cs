/*
 * Drives a UI character's Animator through one integer parameter, StateI, whose values are the
 * StateEnum numbers. Public Show methods set the state, and Update only watches for the end of
 * Jump to return to Idle.
 */
using UnityEngine;

public class UIFruit : Biont {
	Animator _animator;
	static string stateI_Str="StateI";
	public Transform[] fans;
	public Transform[] weapons;
	public enum StateEnum{
		Walk=0,
		Dance=1,
		Idle=2,
		Jump=3,
		Win=4,
	}
	[System.NonSerialized]
	public StateEnum curStateType;
	public float speed;
	void Awake () {
		myTF = transform;
		_animator= GetComponentInChildren<Animator>();
	}
	
	void Update () {
		SetCheckAnimState();
	}
	void SetCheckAnimState () {
		curAnimatorStateInfo=_animator.GetCurrentAnimatorStateInfo(0);
		switch(curStateType){
			default:
				break;
			case StateEnum.Jump:
				// normalizedTime reaches 1 when one full play of Jump is done.
				if(curAnimatorStateInfo.IsName("Jump")&&curAnimatorStateInfo.normalizedTime >= 1){
					SetAnimParam(StateEnum.Idle);
				}
				break;
		}
	}
	void SetAnimParam (StateEnum stateEnum) {
		curStateType=stateEnum;
		_animator.SetInteger(stateI_Str,(int)curStateType);
	}
	public void ShowIdle(){
		SetAnimParam(StateEnum.Idle);
	}
	public void ShowWin(){
		SetAnimParam(StateEnum.Win);
	}
	public void ShowWalk(){
		SetAnimParam(StateEnum.Walk);
	}
	public void ShowDance () {
		SetAnimParam(StateEnum.Dance);
	}
	public void ShowJump () {
		// Resets local position so each jump starts from the parent's origin.
		myTF.localPosition=Vector3.zero;
		SetAnimParam(StateEnum.Jump);
	}
	void ShowFans (bool isShow) {
		for (var i = 0; i < fans.Length; i++) {
			fans[i].gameObject.SetActive(isShow);
		}
	}
	void ShowWeapons (bool isShow) {
		for (var i = 0; i < weapons.Length; i++) {
			weapons[i].gameObject.SetActive(isShow);
		}
	}
	/// <summary>
	/// Selecting a role shows the weapons and hides the fans; otherwise the reverse.
	/// </summary>
	public void ShowHand (bool isSelectRole) {
		ShowWeapons(isSelectRole);
		ShowFans(!isSelectRole);
	}
}
