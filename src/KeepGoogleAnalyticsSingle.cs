/*
 * Keeps one live instance in a static field, with the newest one winning. On Awake, each instance
 * adds a running count to its name and destroys the game object of any earlier instance. It then
 * stores itself in the static field. Update copies that field into nowInstance so the current one
 * shows in the Inspector.
 */
using UnityEngine;


public class KeepGoogleAnalyticsSingle : MonoBehaviour
{
    public static KeepGoogleAnalyticsSingle KeepGoogleAnalyticsSingleInstance = null;
    public KeepGoogleAnalyticsSingle nowInstance;

    public static int count;
    [ContextMenu("CheckGoogleAnalyticsSingle")]
    void CheckGoogleAnalyticsSingle()
    {

        count++;
        this.name = this.name + "_" + count;
        Debug.Log(typeof(KeepGoogleAnalyticsSingle) + " -> " + Time.time);
        if (KeepGoogleAnalyticsSingleInstance != null && KeepGoogleAnalyticsSingleInstance != this)
        {

            KeepGoogleAnalyticsSingleInstance.gameObject.name += "_Destroyed";
            Destroy(KeepGoogleAnalyticsSingleInstance.gameObject);
        }
        KeepGoogleAnalyticsSingleInstance = this;
    }

    void Awake()
    {
        CheckGoogleAnalyticsSingle();
        Debug.Log(typeof(KeepGoogleAnalyticsSingle) + " -> On Awake");
    }


    void Start()
    {

    }



    void Update()
    {

        nowInstance = KeepGoogleAnalyticsSingleInstance;
    }
}
