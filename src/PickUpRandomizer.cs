/*
 * Each time the object is enabled, shows one randomly chosen entry of pickUps with the rest
 * hidden, then shows every permanent pick-up.
 */
using UnityEngine;

public class PickUpRandomizer : MonoBehaviour
{
    public GameObject[] pickUps;
    public GameObject[] permanentPickup;
    
    void OnEnable(){
        RandomizePickUps();
        ActivatePermanentPickUps();
    }

    void RandomizePickUps(){
        if(pickUps.Length > 0){
            foreach( GameObject pickup in pickUps){
                pickup.SetActive(false);
            }
            // The int overload of Random.Range excludes its upper bound, so the index runs from 0
            // to Length-1.
            pickUps[Random.Range(0,pickUps.Length)].SetActive(true);
        }
    }
    void ActivatePermanentPickUps(){
        if (permanentPickup.Length > 0){
            foreach(GameObject item in permanentPickup){
                item.SetActive(true);
            }
        }

    }
}
