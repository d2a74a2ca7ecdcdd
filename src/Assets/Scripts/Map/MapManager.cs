/*
 * Places randomly chosen map prefabs from the pool along the z axis at 2400-unit spacing, picking
 * each by weighted random selection over the parallel temp_num and temp_weight lists. Start runs
 * GetMapData and then a coroutine that creates _Num blocks, all in one frame before its single
 * yield. Awake initializes VT_GameData first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapManager : MonoSingleton<MapManager>
 {
    public GameObject _Goal;
    public float _Depth;
    public int _Num;

    private int temp_WeightTotal;
    private List<int> temp_num = new List<int>();
    private List<int> temp_weight = new List<int>();

    /// <summary>
    /// Does not call the base Awake, so the singleton slot is filled on the first instance access
    /// instead.
    /// </summary>
    protected override void Awake()
    {
        MonoSingleton<VT_GameData>.instance.InitGD();
    }

    void Start()
    {
        GetMapData();
        StartCoroutine(DynamicCreateBlock());
    }

    public void GetMapData()
    {
    }

    /// <summary>
    /// Reads the "map{j}weight" entry of row i as two integers split on '|', writing them into mw,
    /// or into a new two-element array when mw is null or shorter than two.
    /// </summary>
    void SetMapWeight(int[] mw, List<Hashtable> md, int i, int j)
    {
        if (mw == null || mw.Length < 2)
            mw = new int[2];
        string[] sp;

        string weight = System.Convert.ToString(md[i][string.Format("map{0}weight", j.ToString())]);

        for (int n = 0; n < 2; n++)
        {
            sp = weight.Split('|');
            mw[0] = System.Convert.ToInt32(sp[0]);
            mw[1] = System.Convert.ToInt32(sp[1]);
        }
    }


    public void TestMapCreater()
    {
        int _MaxWeight = 0;
        List<int> _MapID = new List<int>();
        List<int> _Weight = new List<int>();

        for (int i=0;i<200;i++)
        {
            int _Select = Random.Range(0, _MaxWeight);
            for (int j = 0; j < _Weight.Count; j++)
            {
                _Select -= _Weight[j];
                if (_Select <= 1)
                {
                    GameObject temp = null;
                    string name = string.Format("Map_{0}", _MapID[j].ToString());        
                    temp = MonoSingleton<MapPoolManager>.instance.Instantiate(name);

                    Vector3 temp_pos = new Vector3(0,0,0);
                    temp_pos.z = 2400f * i;
                    temp.transform.position = temp_pos;

                    break;
                }

            }
        }
    }

    IEnumerator DynamicCreateBlock()
    {
        BlockCreate(0);
        
        for (int i = 1; i < _Num; i++)
        {
            if (i == _Num)
                break;
            BlockCreate(i);
        }
        

        yield return null;
    }

    /// <summary>
    /// Subtracts each weight from a random value in [0, temp_WeightTotal) until it reaches 1 or
    /// less; with weights 3 and 5 and a draw of 4, 4-3=1 selects the first id, spawning "Map_" plus
    /// that id at z = 2400 * i.
    /// </summary>
    void BlockCreate(int i)
    {
        int _Select = Random.Range(0, temp_WeightTotal);
        for (int j = 0; j < temp_weight.Count; j++)
        {
            _Select -= temp_weight[j];
            if (_Select <= 1)
            {
                GameObject temp = null;
                string name = string.Format("Map_{0}", temp_num[j].ToString());
                temp = MonoSingleton<MapPoolManager>.instance.Instantiate(name);

                Vector3 temp_pos = new Vector3(0, 0, 0);
                temp_pos.z = 2400f * i;
                temp.transform.position = temp_pos;

                break;
            }

        }
    }
}
