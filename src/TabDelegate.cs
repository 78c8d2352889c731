/*
 * Defines a base component whose SelectTab hook subclasses override; the default does nothing.
 */
using UnityEngine;

public abstract class TabDelegate : MonoBehaviour {
  public virtual  void SelectTab (string tabTag) {}
}
