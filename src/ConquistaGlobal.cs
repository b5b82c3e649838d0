/*
 * Makes sure the seven achievement counters exist in PlayerPrefs, creating any missing one at
 * zero. Conquistas reads these same keys to fill its progress array.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConquistaGlobal : MonoBehaviour
{
    private void Start() 
    {
        // HasKey is checked first, so a counter that already exists keeps its value. Calling
        // SetInt without the check would reset progress each time the scene starts.
        if (!PlayerPrefs.HasKey("conDistancia")){
            PlayerPrefs.SetInt("conDistancia", 0); 
        }
        if (!PlayerPrefs.HasKey("conMoto")){
            PlayerPrefs.SetInt("conMoto", 0); 
        }
        if (!PlayerPrefs.HasKey("conCarro")){
            PlayerPrefs.SetInt("conCarro", 0); 
        }


        if (!PlayerPrefs.HasKey("conDroneMini")){
            PlayerPrefs.SetInt("conDroneMini", 0); 
        }
        if (!PlayerPrefs.HasKey("conDroneMedio")){
            PlayerPrefs.SetInt("conDroneMedio", 0); 
        }
        if (!PlayerPrefs.HasKey("conRobo")){
            PlayerPrefs.SetInt("conRobo", 0); 
        }
        if (!PlayerPrefs.HasKey("conTank")){
            PlayerPrefs.SetInt("conTank", 0); 
        }
        
    }

    // Update is called once per frame
    private void Update()
    {
        

        
    }
}
