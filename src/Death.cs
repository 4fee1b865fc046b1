/*
 * Plays one of the clips "death1", "death2" or "death3" at random, because Random.Range with
 * integers excludes its upper bound.
 */
using UnityEngine;

public class Death : MonoBehaviour {

    void Start()
    {
        int index = Random.Range(1,4);

        GetComponent<Animation>().Play("death" + index.ToString());
    }
}
