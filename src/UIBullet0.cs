/*
 * Moving trigger object for UI scenes that flies along its local forward axis and can stop
 * attacking and recycle itself on timers. SetInit turns the configured durations into absolute
 * deadlines on Tool.time. It runs from Start on first use and from OnEnable on later enables, so
 * pooled reuse restarts the timers.
 */
using UnityEngine;
using KV;

[RequireComponent(typeof(BoxCollider))]
public class UIBullet0 : MonoBehaviour {
	protected Transform thisTF;
	[System.Serializable]
	public class AutoDestroy{
		public bool isAutoDestroy=false;
		public float delayTime;
		[System.NonSerialized]
		public float curDelayTime;
	}
	[System.Serializable]
	//道具自动停止攻击
	public class AutoStopAttack{
		public bool isAutoStopAttack=false;
		[VisibilityWithBool("isAutoStopAttack",true)]
		public float time;
		[System.NonSerialized]
		public float curTime;
	}
	public AutoDestroy autoDestroy;
	public AudioClip hitAC;
	public enum SceneAffectMode{
		Null,
		Destroy,
		Stay,
	}
	public SceneAffectMode sceneAffectMode;
	//道具是否被关卡停止中
	private bool curIsStay=false;
	public enum AttackMode{
		Once,
		Loop,
		Collider,
	}
	public AttackMode attackMode;
	//道具发射的cd
	public float attackCd;
	//道具是否停止攻击中
	public bool curIsStopAttack=false;
	public AutoStopAttack autoStopAttack;
	
	//速度
	public float speed;
	//摧毁时候的特效
	public GameObject destroyEffectObj;
	/// <summary>
	/// Reset runs in the editor when the component is added, which makes the required BoxCollider a
	/// trigger.
	/// </summary>
	void Reset () {
		GetComponent<BoxCollider>().isTrigger=true;
	}
	/// <summary>
	/// Any scene affect mode other than Null gets a gravity-free Rigidbody added in the editor.
	/// </summary>
	void OnValidate () {
		if(sceneAffectMode!=SceneAffectMode.Null 
		&& !GetComponent<Rigidbody>()){
			gameObject.AddComponent<Rigidbody>().useGravity=false;
		}
	}
	bool isStarted=false;
	void Awake () {
		thisTF=transform;
	}
	void OnEnable () {
		if(isStarted){
			SetInit();
		}
	}
	// Use this for initialization
	void Start () {
		isStarted=true;
		SetInit();
	}
	void SetInit () {
		// e.g. delayTime 2 at Tool.time 10 destroys once Tool.time reaches 12.
		autoDestroy.curDelayTime=autoDestroy.delayTime+Tool.time;
		autoStopAttack.curTime=autoStopAttack.time+Tool.time;
		curIsStopAttack=false;
		curIsStay=false;
		// Once mode stops attacking shortly after each enable, through a delayed call of 0.1.
		if(attackMode==AttackMode.Once){
			Tool.SetCoroutine(this,()=>{
				curIsStopAttack=true;
			},0.1f,false);
		}
	}
	// Update is called once per frame
	void Update () {
		if(!curIsStay){
			thisTF.Translate(Vector3.forward*speed*Tool.deltaTime);
		}
		if(autoStopAttack.isAutoStopAttack && !curIsStopAttack
		&& autoStopAttack.curTime<=Tool.time){
			curIsStopAttack=true;
		}
		if(autoDestroy.isAutoDestroy && autoDestroy.curDelayTime<=Tool.time){
			if(destroyEffectObj!=null){
				GameObject effect0=Data.self.uiPool.SetSpawn(destroyEffectObj,thisTF.position);
				// Passes the effect's renderers, inactive ones included, to UiDepth along with the
				// weapon select panel's RectTransform.
				UiDepth.self.SetChangeRendersDepth(UiMgr.Self.weaponSelectPanel.GetComponent<RectTransform>(),effect0.GetComponentsInChildren<Renderer>(true));
				// Added only when missing, so a reused effect does not get a second copy.
				if(effect0.GetComponent<AutoDestorySkillEffects>()==null){
					effect0.AddComponent<AutoDestorySkillEffects>();
				}
			}
			Pool.SetRecycleOrDestroy(gameObject);
		}
	}
}
