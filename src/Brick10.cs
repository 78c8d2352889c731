/*
 * Fragment brick with no grinding logic of its own: when it leaves a trigger tagged ExitBarrier,
 * it pays money and experience through the game manager and destroys itself.
 */
using UnityEngine;
using RaldaNo.GameObjects.Components;

public class Brick10 : BrickBase
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// When Brick strikes the two tooth 
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerEnter2D(Collider2D collision)
    {
    }

    /// <summary>
    /// when the brick get through the layer
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerExit2D(Collider2D collision)
    {
        GameObject _obj = collision.gameObject;

        // Only the exit barrier pays out and leaving any other trigger is ignored, so a fragment
        // is rewarded once, since it is destroyed right after.
        if (_obj.tag.Equals(CMacros.kTagExitBarrier))
        {
            // when it reached the layer, raise money and exp
            Singleton<WICGameManager>.Instance.RaiseMoney(MONEY_TYPE.BRICK, ShapeType.Triangle);
            Singleton<WICGameManager>.Instance.RaiseExp();
            // destroy self gameobject
            Destroy(gameObject);
        }
    }
}
