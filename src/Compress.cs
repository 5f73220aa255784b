using UnityEngine;

public class Compress : MonoBehaviour
{
  
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
