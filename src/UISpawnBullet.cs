/*
 * Fires pooled objects in timed waves. _Spawns entries run in order, and each fires WaveNum waves
 * of SpawnNum objects, WaveInterval seconds apart. Each object gets a random prefab from
 * SpawnObjs, is positioned from this transform with an optional fixed offset, per-axis jitter and
 * a forward push, and is rotated by this transform's rotation times AddRotateV3. After the last
 * entry, the object hands itself back through Pool.SetRecycleOrDestroy.
 */
using UnityEngine;

public class UISpawnBullet : MonoBehaviour
{

    public GameObject[] SpawnObjs = new GameObject[1];
    private Transform ThisTF;
    public Spawn[] _Spawns;
    public float SpawnRadiusX, SpawnRadiusY, SpawnRadiusZ;

    private float CurWaveInterval;
    private int CurSpawnI;
    private int CurSpawnWaveI;

    /// <summary>
    /// The first enable happens before Start, so Start does the first reset. isStarted lets
    /// OnEnable reset only on later re-enables from the pool.
    /// </summary>
    private bool isStarted;

    [System.Serializable]
    public class Spawn
    {
        public int WaveNum;
        public float WaveInterval;
        public int SpawnNum;
        public Vector3 AddRotateV3;
        public float AddPointForward;
        public Vector3 addPositionV3;
        public Vector3 LocalScaleV3;
    }

    void Awake()
    {
        ThisTF = transform;
    }

    void OnEnable()
    {
        if (isStarted)
        {
            SetInit(); 
        }
    }

    void Start()
    {
        isStarted = true;
        SetInit();
    }

    private void SetInit()
    {
        // A zero interval makes the first wave fire on the first Update.
        CurWaveInterval = 0;
        CurSpawnI = 0;
        CurSpawnWaveI = 0;
    }

    void Update()
    {
        CurWaveInterval -= Tool.deltaTime;
        // At most one wave fires per frame, however far the timer has dropped below zero.
        if (CurWaveInterval <= 0)
        {
            if (CurSpawnI < _Spawns.Length)
            {
                for (int i = 0; i < _Spawns[CurSpawnI].SpawnNum; i++)
                {
                    Vector3 curSpawnP = ThisTF.position;

                    // A zero offset means no fixed shift, so the addition is skipped.
                    if (_Spawns[CurSpawnI].addPositionV3 != Vector3.zero)
                    {
                        curSpawnP += _Spawns[CurSpawnI].addPositionV3;
                    }

                    // A radius of 0 turns off jitter on that axis. For example, SpawnRadiusX 0.5
                    // adds a random x shift between -0.5 and 0.5.
                    if (SpawnRadiusX > 0)
                    {
                        curSpawnP.x += UnityEngine.Random.Range(-SpawnRadiusX, SpawnRadiusX);
                    }
                    if (SpawnRadiusY > 0)
                    {
                        curSpawnP.y += UnityEngine.Random.Range(-SpawnRadiusY, SpawnRadiusY);
                    }
                    if (SpawnRadiusZ > 0)
                    {
                        curSpawnP.z += UnityEngine.Random.Range(-SpawnRadiusZ, SpawnRadiusZ);
                    }

                    if (_Spawns[CurSpawnI].AddPointForward != 0)
                    {
                        curSpawnP += ThisTF.forward * _Spawns[CurSpawnI].AddPointForward;
                    }

                    // AddRotateV3 is applied in local space, after this transform's own rotation.
                    Quaternion quaT = ThisTF.rotation * Quaternion.Euler(_Spawns[CurSpawnI].AddRotateV3);

                    GameObject go = Data.self.uiPool.SetSpawn(SpawnObjs[UnityEngine.Random.Range(0, SpawnObjs.Length)], curSpawnP, quaT).gameObject;

					UiDepth.self.SetChangeRendersDepth(UiMgr.Self.weaponSelectPanel.GetComponent<RectTransform>(), go.GetComponentsInChildren<Renderer>(true));

                    if (go.GetComponent<AutoDestorySkillEffects>() == null)
                    {
                        go.AddComponent<AutoDestorySkillEffects>();
                    }

                    // A zero LocalScaleV3 keeps the prefab's own scale.
                    if (_Spawns[CurSpawnI].LocalScaleV3 != Vector3.zero)
                    {
                        go.transform.localScale = _Spawns[CurSpawnI].LocalScaleV3;
                    }

                }
                // Example: WaveNum 3 with WaveInterval 0.2 fires at about 0, 0.2 and 0.4 seconds.
                // The next entry starts near 0.6 seconds, because the interval after the last wave
                // is also waited out.
                CurWaveInterval = _Spawns[CurSpawnI].WaveInterval;
                CurSpawnWaveI++;
                if (CurSpawnWaveI == _Spawns[CurSpawnI].WaveNum)
                {
                    CurSpawnI++;
                    CurSpawnWaveI = 0;
                }
            }
            else
            {
                // Runs once the last entry's final interval has passed, handing this object back
                // to the pool.
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
    }
}
