/*
 * Spawns a random weapon copy at this object's position and rotation, first after 0.1 seconds and
 * then every 12 seconds, and attaches FlyGun to it. Each branch rolls a fresh Random.Range(0, 5),
 * which gives 0 to 4, so each branch passes with a chance of 1 in 5. That gives Ak47GO 20%,
 * HatchetGO 16%, SpasGO 12.8% and so on down the chain. M14GO, the fallback after seven failed
 * rolls, ends up with about 21%.
 */
using UnityEngine;

public class SpawnerGuns : MonoBehaviour
{
    public GameObject Ak47GO;
    public GameObject BerettaGO;
    public GameObject SniperGO;
    public GameObject ShotgunGO;
    public GameObject GrenadeGO;
    public GameObject MP5GO;
    public GameObject M14GO;
    public GameObject SpasGO;
    public GameObject HatchetGO;

	// Use this for initialization
    void Start()
    {
        // InvokeRepeating finds SpawnGun by its name string, so renaming the method stops spawning
        // without a compile error.
        InvokeRepeating("SpawnGun", 0.1f, 12f);
	}

    public void SpawnGun()
    {
        if (Random.Range(0, 5) < 1)
        {
            GameObject go = Instantiate(Ak47GO, transform.position, transform.rotation);
            go.AddComponent<FlyGun>();
        }
        else if(Random.Range(0, 5) < 1)
        {
            GameObject go = Instantiate(HatchetGO, transform.position, transform.rotation);
            go.AddComponent<FlyGun>();
        }
        else if (Random.Range(0, 5) < 1)
        {
            GameObject go = Instantiate(SpasGO, transform.position, transform.rotation);
            go.AddComponent<FlyGun>();
        }
        else if (Random.Range(0, 5) < 1)
        {
            GameObject go = Instantiate(SniperGO, transform.position, transform.rotation);
            go.AddComponent<FlyGun>();
        }
        else if (Random.Range(0, 5) < 1)
        {
            GameObject go = Instantiate(MP5GO, transform.position, transform.rotation);
            go.AddComponent<FlyGun>();
        }
        else if (Random.Range(0, 5) < 1)
        {
            GameObject go = Instantiate(BerettaGO, transform.position, transform.rotation);
            go.AddComponent<FlyGun>();
        }
        else if (Random.Range(0, 5) < 1)
        {
            GameObject go = Instantiate(GrenadeGO, transform.position, transform.rotation);
            go.AddComponent<FlyGun>();
        }

        else
        {
            GameObject go = Instantiate(M14GO, transform.position, transform.rotation);
            go.AddComponent<FlyGun>();
        }
    }
	
}
