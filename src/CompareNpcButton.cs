/*
 * Orders GameHallBtn objects by the world y position of their Target transforms, lowest first, for
 * non-generic sorts that take an IComparer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CompareNpcButton : IComparer
{
    int IComparer.Compare(object arg0, object arg1)
    {
        // Stays 0 when either y is NaN, because every comparison below is then false.
        int compareResult = 0;
        GameHallBtn x = (GameHallBtn)arg0;
        GameHallBtn y = (GameHallBtn)arg1;
        // For example, y values 2 and 5 give -1, so the button at y 2 sorts before the one at y 5.
        if (x.Target.transform.position.y == y.Target.transform.position.y)
        {
            compareResult = 0;
        }
        else if (x.Target.transform.position.y > y.Target.transform.position.y)
        {
            compareResult = 1;
        }
        else if (x.Target.transform.position.y < y.Target.transform.position.y)
        {
            compareResult = -1;
        }
        return compareResult;
    }
}
