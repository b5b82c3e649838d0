/*
 * Reads keyboard and joystick input for movement, pause and confirm, with a 0.25 dead zone on both
 * stick axes.
 */
using UnityEngine;

public static class Controles
{
    public static float Horizontal()
    {
        float h = Input.GetAxisRaw("Horizontal");
        if (Mathf.Abs(h) < 0.25f)
            h = 0f;
        // Keys override the stick. D or Right is checked last, so it wins when both directions are
        // held.
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)) // setas e A D
            h = -1f;
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            h = 1f;
        return Mathf.Clamp(h, -1f, 1f);
    }

    public static float Vertical()
    {
        float v = Input.GetAxisRaw("Vertical");
        if (Mathf.Abs(v) < 0.25f)
            v = 0f;
        return v;
    }

    // Esc, P ou Start do controle
    public static bool ApertouPausa()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
            return true;
        // Joystick button 7 also pauses. Each GetKeyDown is true only on the frame the key goes
        // down.
        return Input.GetKeyDown(KeyCode.JoystickButton7);
    }

    // Confirmar
    public static bool ApertouConfirmar()
    {
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Space))
            return true;
        return Input.GetKeyDown(KeyCode.JoystickButton0);
    }
}
