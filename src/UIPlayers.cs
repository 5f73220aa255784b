/*
 * Animates a selectable player model in UI scenes and swaps its weapons, skin texture, wings and
 * effects. SetAnimParam writes the Animator parameters for a StateEnum and records curStateType.
 * Update then polls the current Animator state by normalizedTime to end skills, mark the start
 * pose done and shake the camera. A skill is queued in willSkillI and becomes curSkillI when the
 * Skill state is set, and its speed curve overrides Animator speed until another state resets it
 * to 1. OnEnable and OnDisable switch the player effect on and off and pick or hide the skin
 * extras.
 */
using UnityEngine;
using KV;
[RequireComponent(typeof(Animator))]
public class UIPlayers : Biont {
	Animator _animator;
	public UISkill[] _Skills;
	public WeaponClass[] weapons;
	public Transform[] WingPos=new Transform[2];
	public Texture[] skins=new Texture[2];
	public Transform[] bodys;
	private Transform curWingPos;
	public Transform[] BlackSkin;
	public Transform[] EffectTF;
	public Transform playerEffect;
	public Transform eyeEffect;
	[System.NonSerialized]
	public StateEnum curStateType;
	public int id;
	int curSkillI;
	int willSkillI;
	bool isSkillFire;
	[System.NonSerialized]
	public bool IsStartOver;
	public float ShowPoseTime;
	/// <summary>
	/// Lets a skill end only once; SetControlSkill re-arms it.
	/// </summary>
	bool CanChangeSkillI=true;
	[System.NonSerialized]
	public bool IsCanShakeCamera;
	private bool isCurClassic;
	[System.NonSerialized]
	public bool IsShowSword;
	public enum StateEnum{
		Skill,
		FlyModePre,
		Idle,
		Start,
		ShowRobot,
	}
	[System.Serializable]
	public class WeaponClass{
		public Transform[] TFs;
	}
	void Awake () {
		myTF = transform;
		_animator= GetComponentInChildren<Animator>();
	}
	void OnEnable(){
		if(playerEffect){
			playerEffect.gameObject.SetActive(true);
		}
		// Picks the new skin with a chance of 5 in 10; ShowSkin may still force the old one.
		ShowSkin(Random.Range(0,10)<5);
	}
	
	void Update () {
		SetCheckAnimState();
	}
	void SetCheckAnimState () {
		curAnimatorStateInfo=_animator.GetCurrentAnimatorStateInfo(0);
		switch(curStateType){
			default:
				break;
			case StateEnum.Skill:
				if(curAnimatorStateInfo.IsName("Skill"+curSkillI)){
					// Animator speed follows the skill's curve over normalized time, e.g. a curve
					// value of 2 at 0.5 doubles playback halfway through.
					_animator.speed =  _Skills [curSkillI].SkillAnimSpeed.Evaluate (curAnimatorStateInfo.normalizedTime);
					if (CanChangeSkillI) {
						// At 90% the skill hands back to Idle and clears SkillI so the Animator
						// does not replay it; curStateType becomes Idle, so this case stops
						// running from the next frame.
						if (curAnimatorStateInfo.normalizedTime >= 0.9f) 
						{
							CanChangeSkillI = false;
							SetAnimParam(StateEnum.Idle);
							_animator.SetInteger("SkillI",-1);
						}
						// For player 1's skill 1, the sword flag is on between 30% and 80% of the
						// clip.
						if(Data.self.curPlayerI==1&&curSkillI==1)
						{
							if (curAnimatorStateInfo.normalizedTime >= 0.3f) {
								IsShowSword=true;
							}
							if (curAnimatorStateInfo.normalizedTime >= 0.8f) {
								IsShowSword=false;
							}
						}
					}
					// Activates the skill object once, on the first frame the Animator is in that
					// skill's state.
					if (isSkillFire) {
						isSkillFire=false;
						_Skills[curSkillI].gameObject.SetActive(true);
					}
				}
				break;
			case StateEnum.Start:
				if(!IsStartOver&&curAnimatorStateInfo.normalizedTime >= 0.8f&&curAnimatorStateInfo.IsName("Start")){
					IsStartOver = true;
				}
				break;
			case StateEnum.ShowRobot:
				// The camera shake fires once per ShowRobot call and only for id 2;
				// IsCanShakeCamera blocks repeats until ShowRobot clears it.
				if(!IsCanShakeCamera&&curAnimatorStateInfo.normalizedTime >= 0.8&&curAnimatorStateInfo.IsName("ShowRobot")){
					IsCanShakeCamera=true;
					if(id==2){
						ShakeCamera();
					}
				}
				// Here the start pose counts as over at ShowPoseTime rather than at the 0.8 used
				// in the Start case.
				if(!IsStartOver&&curAnimatorStateInfo.normalizedTime >= ShowPoseTime&&curAnimatorStateInfo.IsName("Start")){
					IsStartOver = true;
					UiMgr.Self.roleSelectPanel.movePlayer.ShowGuoBao();
				}
				break;
		}
	}
	void ShakeCamera () {
		Transform cameraTF=UiMgr.Self.roleSelectPanel.cameraTF;
		cameraTF.GetComponent<Animator>().SetTrigger("Shake");
	}
	
	void SetAnimParam (StateEnum stateEnum)
	{
		switch(stateEnum){
			default:
				break;
			case StateEnum.Skill:
				isSkillFire=true;
				curSkillI=willSkillI;
				_animator.SetInteger("SkillI",curSkillI);
				break;
			case StateEnum.Start:
				_animator.SetBool("ToPose",true);
				break;
			case StateEnum.Idle:
				_animator.SetBool("ToPose",false);
				break;
			case StateEnum.FlyModePre:
				_animator.SetInteger("SkillI",-1);
				_animator.SetTrigger("ToFly");
				break;
			case StateEnum.ShowRobot:
				_animator.SetTrigger("ShowRobot");
				break;
		}
		// Resets any speed change a skill curve made.
		if(stateEnum!=StateEnum.Skill){
			_animator.speed=1;
		}
		curStateType=stateEnum;
	}
	public void SetControlSkill (int skillI) {
		CanChangeSkillI=true;
		willSkillI =skillI;
		SetAnimParam(StateEnum.Skill);
	}
	public void HideAllWeapon(){
		for (var i = 0; i < weapons.Length; i++) {
			for (var j = 0; j < weapons[i].TFs.Length; j++) {
				weapons[i].TFs[j].gameObject.SetActive(false);
			}
		}
	}
	public void ShowWeapon(int WeaponI){
		HideAllWeapon();
		for (var i = 0; i < weapons[WeaponI].TFs.Length; i++) {
			weapons[WeaponI].TFs[i].gameObject.SetActive(true);
		}
	}
	public void ShowStart(){
		IsStartOver=false;
		SetAnimParam(StateEnum.Start);
	}
	public void ShowIdle (){
		IsStartOver=false;
		SetAnimParam(StateEnum.Idle);
	}
	public void ShowRobot(){
		IsStartOver=false;
		IsCanShakeCamera=false;
		SetAnimParam(StateEnum.ShowRobot);
	}
	public void ShowEffect(int index,bool IsShow){
		if(EffectTF[index])
		EffectTF[index].gameObject.SetActive(IsShow);
	}
	public void ShowFlyChange(){
		SetAnimParam(StateEnum.FlyModePre);
	}
	public void ShowWing(bool IsShow){
		if(curWingPos)
		curWingPos.gameObject.SetActive(IsShow);
		if(eyeEffect)
		eyeEffect.gameObject.SetActive(IsShow);
	}
	public void ShowBlack (bool IsShow) {
		for (int i = 0; i <BlackSkin.Length; i++) {
			BlackSkin[i].gameObject.SetActive(IsShow);
		}
	}
	public void ShowPose () {
		ShowWing(true);
		ShowEffect(0,true);
	}
	void OnDisable () {
		ShowBlack(false);
		for (int i = 0; i < EffectTF.Length; i++) {
			ShowEffect(i,false);
		}
		ShowWing(false);
		if(playerEffect){
			playerEffect.gameObject.SetActive(false);
		}
	}
	public bool IsCurClassic{
		get{return isCurClassic;}
		set{isCurClassic=value;ChangeSkin();}
	}
	/// <summary>
	/// id 3 keeps its materials. For the others, the classic flag selects skins[1] and WingPos[1],
	/// or index 0 otherwise, and hides the unused wing.
	/// </summary>
	void ChangeSkin(){
		if(id==3)
		return;
		for (int i = 0; i < bodys.Length; i++) {
			if(isCurClassic){
				bodys[i].GetComponent<Renderer>().material.mainTexture=skins[1];
			}else{
				bodys[i].GetComponent<Renderer>().material.mainTexture=skins[0];
			}
		}
		if(isCurClassic){
			curWingPos=WingPos[1];
			WingPos[0].gameObject.SetActive(false);
		}else{
			curWingPos=WingPos[0];
			WingPos[1].gameObject.SetActive(false);
		}
	}
	void ShowSkin(bool isShowNew){
		// Without the skin bought, the new look is never picked; id 3 or a level above 0 leaves
		// textures and wings untouched.
		if(!Data.self._savePlayers[id].isBuySkin){
			isShowNew=false;
		}
		if(id==3 || Data.self._savePlayers[id].level>0)
		return;
		for (int i = 0; i < bodys.Length; i++) {
			if(isShowNew){
				bodys[i].GetComponent<Renderer>().material.mainTexture=skins[1];
			}else{
				bodys[i].GetComponent<Renderer>().material.mainTexture=skins[0];
			}
		}
		if(isShowNew){
			curWingPos=WingPos[1];
			WingPos[0].gameObject.SetActive(false);
		}else{
			curWingPos=WingPos[0];
			WingPos[1].gameObject.SetActive(false);
		}
	}
}
