/*
 * Passes a colour number to the Animator's Cor integer parameter and has no other behaviour.
 */
using UnityEngine;

public class Inimigo_drone_e : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void NovaCor(int numCor)
    {
        GetComponent<Animator>().SetInteger("Cor",numCor);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
