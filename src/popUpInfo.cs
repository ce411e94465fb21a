/*
 * Info pop-up whose confirm action simply runs the cancel path it inherits from PopUpHome.
 */
using UnityEngine;

public class popUpInfo : PopUpHome
{
    protected override void touchConfirm()
    {
        touchCancel();
    }
}
