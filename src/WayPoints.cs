/*
 * Draws an editor path through this object's child transforms. Each gizmo pass rebuilds paht_objs
 * from the children and joins consecutive entries with lines.
 */
using System.Collections.Generic;
using UnityEngine;

public class WayPoints : MonoBehaviour
{
    private Transform[] children;
    public Color rayColor = Color.red;
    public List<Transform> paht_objs = new List<Transform>();

    private void OnDrawGizmos()
    {
        Gizmos.color = rayColor;
        // The result includes this transform itself, in depth-first hierarchy order; the loop
        // below drops it.
        children = GetComponentsInChildren<Transform>();

        paht_objs.Clear();

        foreach (Transform path_obj in children)
        {
            if (path_obj != transform)
            {
                paht_objs.Add(path_obj);
            }
        }

        for (int i = 0; i < paht_objs.Count; i++)
        {
            Vector3 pos = paht_objs[i].position;

            if (i > 0)
            {
                Vector3 prev = paht_objs[i - 1].position;
                Gizmos.DrawLine(prev, pos);
                Gizmos.DrawWireSphere(pos, 0.3f);
            }
        }
    }
}
