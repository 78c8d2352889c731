/*
 * Told the pieces a Cuttable was cut into.
 */
using System.Collections.Generic;
using UnityEngine;

public interface CutDelegate
{
    void Cutted(List<GameObject> objs);
}
