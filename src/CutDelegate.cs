using System.Collections.Generic;
using UnityEngine;

/*
 * Told the pieces a Cuttable was cut into.
 */
public interface CutDelegate
{
    void Cutted(List<GameObject> objs);
}
