/*
 * Spawns pooled effect groups around the parent Biont when enabled. A group fires either at once
 * or after its own delay, which Update counts down with Tool.deltaTime. Every spawned object is
 * given the weapon-select panel's render depth and receives an AutoDestorySkillEffects component
 * if it lacks one.
 */
using UnityEngine;

public class UIShowSkillEffect : MonoBehaviour {

	private Transform thisTF;
	public Spawn[] spawns;
	protected Biont biont;
	private float curFireTime;

	void Start() {

	}

	private void Awake()
	{
		thisTF = transform;
		biont = GetComponentInParent<Biont> ();
	}

	private void OnEnable()
	{
		for (int i = 0; i < spawns.Length; i++) {
			// A positive delay becomes a countdown; a zero or negative delay spawns the group
			// immediately.
			if (spawns [i].delayTime > 0) {
				spawns [i].curDelayTime = spawns [i].delayTime;
			}
			else {
				SetSpawn (spawns, i);
			}
		}
	}

	private void SetCheckDelaySpawn()
	{
		for (int i = 0; i < spawns.Length; i++) {
			if(spawns[i].curDelayTime > 0)
			{
				spawns[i].curDelayTime -= Tool.deltaTime;
				// A group fires once, on the frame its countdown first reaches zero. After that
				// curDelayTime stays at or below 0 and is skipped.
				if(spawns[i].curDelayTime <= 0)
				{
					SetSpawn (spawns, i);
				}
			}
		}
	}

	private void SetCheckSkilled()
	{
		curFireTime -= Tool.deltaTime;
		if (curFireTime <= 0) {
			gameObject.SetActive (false);
		}
	}

	[System.Serializable]
	public class Spawn
	{
		public GameObject[] Objs;
		public float delayTime;
		[System.NonSerialized]
		public float curDelayTime;
		public Vector3 addPointLocalV3;
		public bool isChangeRotate;
	}

	private void SetSpawn (Spawn[] spawns, int index)
	{
		Vector3 curSpawnP = this.biont.myTF.position;

		// The offset is local to the Biont and scaled by this object's lossy x scale. For example,
		// (0, 1, 0) at scale 2 moves the spawn 2 units along the Biont's up axis.
		curSpawnP += this.biont.myTF.TransformDirection(spawns [index].addPointLocalV3 * thisTF.lossyScale.x);

		for (int i = 0; i < spawns[index].Objs.Length; i++) {
			// With isChangeRotate the objects take the Biont's rotation; otherwise they use the
			// identity rotation.
			GameObject go = Data.self.uiPool.SetSpawn (spawns [index].Objs[i], curSpawnP, spawns [index].isChangeRotate ? Quaternion.Euler(this.biont.myTF.eulerAngles) : Quaternion.identity);

			UiDepth.self.SetChangeRendersDepth(UiMgr.Self.weaponSelectPanel.GetComponent<RectTransform>(), go.GetComponentsInChildren<Renderer>(true));

			if (go.GetComponent<AutoDestorySkillEffects> () == null)
			{
				go.AddComponent<AutoDestorySkillEffects>();
			}
		}
	}

	void Update() {
		SetCheckDelaySpawn ();
	}
}
