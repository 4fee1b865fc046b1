/*
 * Swaps the standing tree for its cut version when TreeHitted is called. It also turns on the
 * balance object and the level finisher and hides the guiding arrow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreeCutting : MonoBehaviour
{
    public GameObject cuttedTree, balanceObj, levelFinisher, treeToBeCutted, arrow;
    
    public void TreeHitted() {
        cuttedTree.SetActive(true);
        balanceObj.SetActive(true);
        levelFinisher.SetActive(true);
        treeToBeCutted.SetActive(false);
        arrow.SetActive(false);
    }

    IEnumerator ShowTreeCuttingAnim() {
    	yield return new WaitForSeconds(2f);

    }

}
