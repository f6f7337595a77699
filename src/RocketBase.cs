/*
 * Turns the launcher toward a target and spawns rocket prefabs taken from GraphicsManager.
 * FireRocket picks a basic or advanced prefab by weapon type, FireInterceptRocket targets a
 * GameObject, and FireDummyRocket launches a dummy. Each launch wraps the prefab in a new empty
 * holder at the launcher's pose, starts the rocket's script, and then moves the holder under
 * GraphicsManager.Instance.IntroRocket. Only FireRocket reports the launch to RocketMap.
 */
using AI;
using Models;
using UnityEngine;

public class RocketBase : MonoBehaviour
{
    #region script references
    public Transform rockettarget;
    #endregion

    public Vector3 initialup;

    // Use this for initialization
    void Start()
    {
        // The up vector captured here is the hint for every LookAt. Aiming therefore keeps the
        // launcher's starting roll, even after earlier turns have changed transform.up.
        initialup = transform.up;
    }

    public void FireRocket(Vector3 target, bool upgrade, Weapon.WeaponType type, NationModel firingNation, NationModel targetNation)
    {
        transform.LookAt(target, initialup);
        // The holder copies the launcher's pose, and the rocket is created at that same pose, so
        // once parented the rocket sits at zero local offset.
        GameObject rocketobj = new GameObject();
        rocketobj.transform.position = transform.position;
        rocketobj.transform.rotation = transform.rotation;

        GameObject tmpObj;
        if (!upgrade)
        {
            // Without the upgrade, the basic prefab for this weapon type is used; with it, the
            // advanced one.
            tmpObj = Instantiate(GraphicsManager.Instance.BasicRocket(type), transform.position, transform.rotation) as GameObject;
        }
        else
        {
            tmpObj = Instantiate(GraphicsManager.Instance.AdvancedRocket(type), transform.position, transform.rotation) as GameObject;
        }

        tmpObj.transform.parent = rocketobj.transform;
        NRocket rocketscript = tmpObj.GetComponent<NRocket>();
        // The rocket is launched before its holder is moved under IntroRocket. Reparenting keeps
        // the world pose, so the start point is unaffected.
        rocketscript.LaunchTo(target, firingNation, targetNation);
        // After reparenting, the launch is also reported to RocketMap with the rocket, both
        // nations and the target point.
        rocketobj.transform.parent = GraphicsManager.Instance.IntroRocket;

        // Rocketmap
        RocketMap.Instance.ReportRocketLaunch(rocketscript, firingNation, targetNation, target);
    }

    public void FireInterceptRocket(GameObject target, bool upgrade)
    {
        // Only the launcher's turn uses the target's position at the moment of firing. The rocket
        // script is given the GameObject itself.
        transform.LookAt(target.transform.position, initialup);
        GameObject rocketobj = new GameObject();
        rocketobj.transform.position = transform.position;
        rocketobj.transform.rotation = transform.rotation;

        GameObject tmpObj;
        if (!upgrade)
        {
            tmpObj = Instantiate(GraphicsManager.Instance.InterceptRocket, transform.position, transform.rotation) as GameObject;
        }
        else
        {
            tmpObj = Instantiate(GraphicsManager.Instance.AdvancedInterceptRocket, transform.position, transform.rotation) as GameObject;
        }

        tmpObj.transform.parent = rocketobj.transform;
        Rocket_Intercept rocketscript = tmpObj.GetComponent<Rocket_Intercept>();
        rocketscript.LaunchAt(target);
        rocketobj.transform.parent = GraphicsManager.Instance.IntroRocket;
    }

    public void FireDummyRocket(Vector3 target, int type)
    {
        transform.LookAt(target, initialup);
        GameObject rocketobj = new GameObject();
        rocketobj.transform.position = transform.position;
        rocketobj.transform.rotation = transform.rotation;

        // A dummy takes an integer type straight into DummyRocket. It has no upgrade choice and no
        // nation data, and it is not reported to RocketMap.
        GameObject tmpObj = Instantiate(GraphicsManager.Instance.DummyRocket(type), transform.position, transform.rotation) as GameObject;
        tmpObj.transform.parent = rocketobj.transform;
        RocketDummy rocketscript = tmpObj.GetComponent<RocketDummy>();
        rocketscript.LaunchTo(target);
        rocketobj.transform.parent = GraphicsManager.Instance.IntroRocket;
    }
}
