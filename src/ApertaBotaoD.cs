/*
 * Right on-screen button: every frame it is held, it moves the guide right, and it does nothing if
 * no touch_referencia object was found.
 */
using UnityEngine;
using UnityEngine.UI;

public class ApertaBotaoD : Button
{
    private Guia guia;

    protected override void Start()
    {
        base.Start();
        var rt = GameObject.FindGameObjectWithTag("touch_referencia");
        if (rt != null)
            guia = rt.GetComponent<Guia>();
    }

    private void Update() // Atualiza a cada frame
    {
        if (guia != null && IsPressed())
            guia.Mover(1f);
    }
}
