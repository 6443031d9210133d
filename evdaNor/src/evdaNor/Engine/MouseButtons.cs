/*
 * Names five mouse buttons: left, middle, right and two extra buttons.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace evdaNor.Engine
{
    public enum MouseButtons
    {
        LeftButton,
        MiddleButton,
        RightButton,
        ExtraButton1,
        ExtraButton2
    }

}
