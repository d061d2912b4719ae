/*
 * Restores and breaks a pooled ragdoll body. ZombieBodyReset on each part records its local pose,
 * layer, hinge and BloodMaker count once in Awake, and puts them back in ResetBody. ZombieDoll
 * gathers those parts. Its Reset restores them, clears velocities, allows shots again and
 * schedules the despawn. The break methods swap layers, cut joints and play particles. Several of
 * them run through Invoke by method name, so renaming those methods stops them from running.
 */
using UnityEngine;

public class ZombieBodyReset : MonoBehaviour 
{
    public Vector3 oldLocalPosition;
    public Vector3 oldLocalRotation;
    public HingeJoint2D hingeJoint;
    public int oldLayer;
    public BloodMaker oldBloodMaker;
    public int oldBloodMakerTime;
    /// <summary>
    /// The visibility that SetActive restores on each Reset.
    /// </summary>
    public bool isActiveFrist = true;
    /// <summary>
    /// Set once Awake has run and the fields below hold recorded values.
    /// </summary>
    private bool isAwake;
   
    public void SetActive()
    {
        this.gameObject.SetActive(isActiveFrist);
    }
    void Awake()
    {
        isAwake = true;
        // Recorded once per object lifetime, so reuse from the pool returns the part to its state
        // at first activation.
        oldLayer = this.gameObject.layer;
        oldLocalPosition = this.transform.localPosition;
        oldLocalRotation=this.transform.localEulerAngles;
        if (this.gameObject.GetComponent<HingeJoint2D>())
        {
            hingeJoint = this.gameObject.GetComponent<HingeJoint2D>();
        }
        if (this.gameObject.GetComponent<BloodMaker>())
        {
            oldBloodMaker = this.gameObject.GetComponent<BloodMaker>();
            oldBloodMakerTime = oldBloodMaker.times;
        }
    }
    /// <summary>
    /// 重置身体
    /// </summary>
    public void ResetBody()
    {
        // A part that was never active, such as an unused head chip, has recorded nothing and
        // has not moved.
        if (!isAwake)
        {
            return;
        }
        this.transform.localPosition = oldLocalPosition;
        this.transform.localEulerAngles = oldLocalRotation;
        LANVOZATool.SetLayerWithChild(this.gameObject, oldLayer);
        if (hingeJoint)
        {
            // Re-enables a joint that the break methods may have turned off.
            hingeJoint.enabled = true;
        }
        if (oldBloodMaker)
        {
            oldBloodMaker.times = oldBloodMakerTime;
        }
    }
}

public class ZombieDoll : MonoBehaviour 
{
    public GameObject[] bodylist;
    public ZombieBodyReset[] resetList;
    public HingeJoint2D[] breakJointList;
    public float changeLayerTime = 2f;
    public float bodyBreakTime = 0.5f;
    public float despawnTime = 5f;
    public ParticleSystem[] particle;
    public GameObject shotBlood;
    public ZombieHead head;
    void Awake()
    {
        // Parts are collected once, inactive ones such as head chips included; parts added later
        // are not reset.
        resetList = transform.GetComponentsInChildren<ZombieBodyReset>(true);
        // Without the true flag, only particle systems on active children are gathered.
        particle = transform.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < bodylist.Length; i++)
		{
            // Awake runs once per instance, so each part gets exactly one ChangeLayer even when
            // the doll is reused.
            bodylist[i].AddComponent<ChangeLayer>().shotBlood = shotBlood;
		}
    }
    void OnEnable()
    {
    }
    void SpawnZombie()
    {
        // Despawns this doll, not a zombie; Reset invokes it by name.
        PathologicalGames.PoolManager.Pools["Pool"].Despawn(transform);
    }
    public void Reset()
    {
        for (int i = 0; i < particle.Length; i++)
        {
            particle[i].Stop();
        }
        // Visibility is restored for all parts before any pose, so parts shown or hidden by a
        // break are back before ResetBody runs.
        for (int i = 0; i < resetList.Length; i++)
        {
            resetList[i].SetActive();
        }
        for (int i = 0; i < resetList.Length; i++)
        {
            resetList[i].ResetBody();
        }
        for (int i = 0; i < bodylist.Length; i++)
        {
            bodylist[i].rigidbody2D.velocity = Vector2.zero;
            bodylist[i].GetComponent<ChangeLayer>().canshot = true;
        }
        // Each reuse schedules a despawn after despawnTime seconds.
        Invoke("SpawnZombie",despawnTime);
    }
    public void NoBreakBody()
    {
        ChangeLayer();
    }
    public void BreakBody()
    {
        ChangeLayer();
        Invoke("BodyBreak",bodyBreakTime);
    }
    public void BreakAndChangeLayerNow()
    {
        // The chips appear without force, and the layer switch waits 0.1 seconds.
        head.BreakHeadNoForce();
        Invoke("ChangeLayer2",0.1f);
        Invoke("BodyBreak2", 0f);

    }
    public void GunShot()
    {
        AddBodyForce();
        ChangeLayer();
        Invoke("BodyBreak", 0.2f);
    }
    public void GunShotHead()
    {
        head.BreakHead();
        ChangeLayer();
        Invoke("BodyBreak", 0.2f);
    }
    void AddBodyForce()
    {
        // The int Random.Range excludes Length, so any joint may be picked; the list must not be
        // empty.
        breakJointList[Random.Range(0, breakJointList.Length)].rigidbody2D.AddForce(new Vector2(50f, 0f), ForceMode2D.Impulse);
    }

    void ChangeLayer()
    {
        for (int i = 0; i < bodylist.Length; i++)
		{
            // A random delay per part, between 0 and changeLayerTime, staggers the layer changes.
            bodylist[i].GetComponent<ChangeLayer>().StartChangeLayer(Random.Range(0,changeLayerTime));
		}
    }
    /// <summary>
    /// 跑太快容易跑出射弹区域,播放一个动画后,可以打了.
    /// </summary>
    public void SetCanNotShot()
    {
        for (int i = 0; i < bodylist.Length; i++)
        {
            bodylist[i].GetComponent<ChangeLayer>().canshot = false;
        }

    }
    void BodyBreak()
    {
        for (int i = 0; i < breakJointList.Length; i++)
        {
            breakJointList[i].enabled = false;
        }
        for (int i = 0; i < particle.Length; i++)
        {
            // Each particle system plays with roughly even odds.
            if (Random.Range(0f, 1f) > 0.5f)
            {
                particle[i].Play();
            }
        }
    }
    void BodyBreak2()
    {
        for (int i = 0; i < breakJointList.Length; i++)
        {
            // Values 4 to 9 pass, so each joint breaks with 6 in 10 odds and some limbs stay
            // attached.
            if (Random.Range(0, 10) > 3)
            {
                breakJointList[i].enabled = false;
            }
        }
        for (int i = 0; i < particle.Length; i++)
        {
            if (Random.Range(0f, 1f) > 0.5f)
            {
                particle[i].Play();
            }
        }
    }
    public void SetBodySpeed(Vector2 vec)
    {
        for (int i = 0; i < bodylist.Length; i++)
		{
            // This equals 0.8 times vec; for example, (10,0) becomes (8,0) on every part.
            bodylist[i].rigidbody2D.velocity = vec.magnitude*0.8f * vec.normalized;
		}
    }
    void ChangeLayer2()
    {
        for (int i = 0; i < bodylist.Length; i++)
        {
            // Unlike ChangeLayer, every part and the root switch at once.
            LANVOZATool.SetLayerWithChild(bodylist[i], LayerMask.NameToLayer("OnlyWithRoad"));
        }
        this.gameObject.layer = LayerMask.NameToLayer("OnlyWithRoad");

    }
}
