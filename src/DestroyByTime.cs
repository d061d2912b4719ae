/*
 * Destroys its own game object destroyTime seconds after Start runs.
 */
using UnityEngine;

public class DestroyByTime : MonoBehaviour
{

    public float destroyTime = 1f;

    void Start()
    {
        Invoke("DestoryObj", destroyTime);
    }

    void DestoryObj()
    {
        GameObject.Destroy(gameObject);
    }
}
