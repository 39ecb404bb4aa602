/*
 * Populates level points with random decoration prefabs from EnvironmentManager once, when the
 * object starts. Small points each get an object by chance, while double points get one object at
 * each of two distinct random points when there are more than two, or one at every point
 * otherwise. Spawned objects are parented to the point's parent and double objects take the
 * point's facing.
 */
using UnityEngine;

public class EnvironmentSpawner : MonoBehaviour {

    /// <summary>
    /// Spawn positions for small objects; each is rolled independently.
    /// </summary>
    public Transform[] smallObjectPoints;
    /// <summary>
    /// Spawn positions for double objects; how many are used depends on the array length.
    /// </summary>
    public Transform[] doubleObjectPoints;
    private void Start () {
        if (smallObjectPoints!=null && smallObjectPoints.Length>0) {
            for (int i=0; i<smallObjectPoints.Length; i++) {
                GameObject prefab = EnvironmentManager.Instance.GetSmallObject();
                // Random.Range with ints excludes 100, so it yields 1 to 99 and values 1 to 49
                // pass, roughly a 49 in 99 chance per point.
                if(smallObjectPoints[i]!=null && prefab!=null && Random.Range(1,100)<50)
                {
                    GameObject obj=(GameObject)Object.Instantiate(prefab,smallObjectPoints[i].position,Quaternion.identity);
                    // Objects join the point's parent rather than the point itself, so they sit
                    // beside the marker in the hierarchy.
                    obj.transform.parent = smallObjectPoints[i].parent.transform;
                }
            }
        }
        if (doubleObjectPoints!=null && doubleObjectPoints.Length>0) {
            // With three or more points only two are filled; with one or two points every point is
            // filled.
            if(doubleObjectPoints.Length>2)
            {
                GameObject prefab = EnvironmentManager.Instance.GetDoubleObject();
                int randomNumber1=Random.Range(0,doubleObjectPoints.Length);
                if(doubleObjectPoints[randomNumber1]!=null && prefab!=null)
                {
                    GameObject obj=(GameObject)Object.Instantiate(prefab,doubleObjectPoints[randomNumber1].position,Quaternion.identity);
                    obj.transform.parent = doubleObjectPoints[randomNumber1].parent.transform;
                    obj.transform.forward = doubleObjectPoints[randomNumber1].forward;
                }
                
                prefab = EnvironmentManager.Instance.GetDoubleObject();
                int randomNumber2=Random.Range(0,doubleObjectPoints.Length);
                
                // Rerolls until the second index differs from the first, so the two objects never
                // share a point.
                while(randomNumber2 == randomNumber1)
                {
                    randomNumber2=Random.Range(0,doubleObjectPoints.Length);
                }
                
                if(doubleObjectPoints[randomNumber2]!=null && prefab!=null)
                {        
                    GameObject obj=(GameObject)Object.Instantiate(prefab,doubleObjectPoints[randomNumber2].position,Quaternion.identity);
                    obj.transform.parent = doubleObjectPoints[randomNumber2].parent;
                    obj.transform.forward = doubleObjectPoints[randomNumber2].forward;
                }
            }
            else
            {
                // Each point fetches its own prefab, so the objects may differ.
                for (int i=0; i<doubleObjectPoints.Length; i++) {
                    GameObject prefab = EnvironmentManager.Instance.GetDoubleObject();
                    if(doubleObjectPoints[i]!=null && prefab!=null)
                    {       
                        GameObject obj=(GameObject)Object.Instantiate(prefab,doubleObjectPoints[i].position,Quaternion.identity);              
                        obj.transform.parent = doubleObjectPoints[i].parent;
                        obj.transform.forward = doubleObjectPoints[i].forward;
                    }
                }
            }
        }
    }
}
