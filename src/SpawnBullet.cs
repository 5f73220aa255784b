/*
 * Fires pooled objects in waves, working through the _Spawns entries in order. Each entry fires
 * WaveNum waves of SpawnNum objects, WaveInterval seconds apart, and after the last entry this
 * object is recycled through Pool. The counters CurWaveInterval, CurSpawnI and CurSpawnWaveI are
 * reset by SetInit on Start and on every later enable.
 */
using UnityEngine;

public class SpawnBullet : MonoBehaviour
{

    [System.Serializable]
    public class Spawn
    {
        public int WaveNum;//生成多少波
        public float WaveInterval;//每波多长时间
        public int SpawnNum;
        public Vector3 AddRotateV3;
        public float AddPointForward;//在方向上生成
        public Vector3 addPositionV3;//在坐标上偏移生成坐标
        public Vector3 LocalScaleV3;
    }

    private Transform ThisTF;
    public GameObject[] SpawnObjs = new GameObject[1];
    public Spawn[] _Spawns;
    public float SpawnRadiusX;
    public float SpawnRadiusY;
    public float SpawnRadiusZ;
    private float CurWaveInterval;
    private int CurSpawnI;
    private int CurSpawnWaveI;
    private bool isStarted;

    // Use this for initialization
    void Awake()
    {
        ThisTF = transform;
    }
    /// <summary>
    /// On the first enable Start has not run yet and does the reset itself, so isStarted skips it
    /// here.
    /// </summary>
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
    void SetInit()
    {
        CurWaveInterval = 0;
        CurSpawnI = 0;
        CurSpawnWaveI = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The timer starts at 0, so the first wave fires on the first Update. For example, WaveNum
        // 3 with WaveInterval 0.5 fires at 0, 0.5 and 1.0 s, and the next entry follows 0.5 s
        // later.
        CurWaveInterval -= Tool.deltaTime;
        if (CurWaveInterval <= 0)
        {
            if (CurSpawnI < _Spawns.Length)
            {
                for (int i = 0; i < _Spawns[CurSpawnI].SpawnNum; i++)
                {
                    // The point is built from own position, plus world-space addPositionV3, plus
                    // per-axis jitter within plus or minus each radius above zero, plus
                    // AddPointForward along own forward.
                    Vector3 pointVector3 = ThisTF.position;
                    if (_Spawns[CurSpawnI].addPositionV3 != Vector3.zero)
                    {
                        pointVector3 += _Spawns[CurSpawnI].addPositionV3;
                    }
                    if (SpawnRadiusX > 0)
                    {
                        pointVector3.x += Random.Range(-SpawnRadiusX, SpawnRadiusX);
                    }
                    if (SpawnRadiusY > 0)
                    {
                        pointVector3.y += Random.Range(-SpawnRadiusY, SpawnRadiusY);
                    }
                    if (SpawnRadiusZ > 0)
                    {
                        pointVector3.z += Random.Range(-SpawnRadiusZ, SpawnRadiusZ);
                    }
                    if (_Spawns[CurSpawnI].AddPointForward != 0)
                    {
                        pointVector3 += ThisTF.forward * _Spawns[CurSpawnI].AddPointForward;
                    }


                    // Each object takes a random prefab from SpawnObjs, and the int Random.Range
                    // excludes its max, so every index can come up. Rotation is own rotation
                    // followed by AddRotateV3 in local axes.
                    GameObject spawnObj = Data.self.objectPool.SetSpawn(SpawnObjs[Random.Range(0, SpawnObjs.Length)], pointVector3, ThisTF.rotation * Quaternion.Euler(_Spawns[CurSpawnI].AddRotateV3));
                    // A zero LocalScaleV3 leaves the spawned object's scale untouched.
                    if (_Spawns[CurSpawnI].LocalScaleV3 != Vector3.zero)
                    {
                        spawnObj.transform.localScale = _Spawns[CurSpawnI].LocalScaleV3;
                    }
                }
                CurWaveInterval = _Spawns[CurSpawnI].WaveInterval;
                CurSpawnWaveI++;
                // An entry advances only when the wave count equals WaveNum exactly.
                if (CurSpawnWaveI == _Spawns[CurSpawnI].WaveNum)
                {
                    CurSpawnI++;
                    CurSpawnWaveI = 0;
                }
            }
            else
            {
                // Recycling happens once the last entry's final WaveInterval has also run out.
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
    }
}
