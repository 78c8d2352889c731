/*
 * Large brick that loses life while it is ground between a gear and the opposite tooth. Update
 * adds up grinding time. Each time that time reaches 0.05 s, a stay callback subtracts the
 * player's power from life and resets the timer. At zero or below, the brick explodes into a
 * particle effect and three Brick20 pieces, then leaves the manager's brick list and destroys
 * itself. Reaching the ExitBarrier trigger pays money and experience instead.
 */
using System.Collections.Generic;
using UnityEngine;
using RaldaNo.GameObjects.Components;

public class Brick40 : BrickBase
{
    // Time inteval for taking power to life
    private float inteval;

    // Start is called before the first frame update
    void Start()
    {
        _gameManager = Singleton<WICGameManager>.Instance;
        // Starting life is level times 10; with level 3 and power 5, it takes six ticks, about 0.3
        // s of grinding, to reach zero.
        life = _gameManager.playerData.level * 10;

        _isStayWithLeftTooth = false;
        _isStayWithRightTooth = false;
        _isStayWithLeftGear = false;
        _isStayWithRightGear = false;
        _isStayWithThroughLayer = false;
        _isExploaded = false;

        inteval = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if ((_isStayWithLeftGear && _isStayWithRightTooth) || (_isStayWithRightGear && _isStayWithLeftTooth))
        {
            inteval += Time.deltaTime;
        }
    }

    /// <summary>
    /// When Brick strikes the two tooth 
    /// </summary>
    /// <param name="collision"></param>
    private void OnCollisionStay2D(Collision2D collision)
    {
        GameObject _obj = collision.gameObject;

        if (_obj.tag.Equals(CMacros.kTagLeftGear))
        {
            _isStayWithLeftGear = true;
        }
        if (_obj.tag.Equals(CMacros.kTagRightGear))
        {
            _isStayWithRightGear = true;
        }
        if (_obj.tag.Equals(CMacros.kTagLeftTooth))
        {
            _isStayWithLeftTooth = true;
        }
        if (_obj.tag.Equals(CMacros.kTagRightTooth))
        {
            _isStayWithRightTooth = true;
        }

        // Until Brick strikes both left and right tooth, start picking it up in every 
        if ((_isStayWithLeftGear && _isStayWithRightTooth) || (_isStayWithRightGear && _isStayWithLeftTooth))
        {
            // One hit per 0.05 s of grinding, so damage depends on contact time rather than on how
            // often this callback fires.
            if (inteval >= 0.05f)
            {
                life -= _gameManager.playerData.power.current;
                // The timer is reset here, not in Update, so each hit needs a fresh 0.05 s of
                // grinding.
                inteval = 0.0f;
                if (life <= 0 && !_isExploaded)
                {
                    Expload();
                }
            }
        }
    }

    /// <summary>
    /// when the brick get through the layer
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerExit2D(Collider2D collision)
    {
        GameObject _obj = collision.gameObject;

        if (_obj.tag.Equals(CMacros.kTagExitBarrier))
        {
            // when it reached the layer, raise money and exp
            Singleton<WICGameManager>.Instance.RaiseMoney(MONEY_TYPE.BRICK, ShapeType.Triangle);
            Singleton<WICGameManager>.Instance.RaiseExp();
            Singleton<WICGameManager>.Instance.bricksArray.Remove(gameObject);
            // destroy self gameobject
            Destroy(gameObject);
        }
    }

    protected override void Expload()
    {
        base.Expload();

        // instantiate brick breaking paritcle effect
        Vector3 _position = transform.position;
        GameObject _go = Instantiate(Singleton<WICGameManager>.Instance.brickExploadParticlePrefab, transform.parent);
        _go.transform.position = _position;
        _gameManager.particles.Add(_go);

        // Three Brick20 pieces, each of which can break again into Brick10 fragments.
        for (int i = 2; i >= 0; i--)
        {
            // generate fragmental brick 
            Singleton<WICGameManager>.Instance.GenerateBrick20(_position);
        }

        // remove self gameobject from brick array
        _gameManager.bricksArray.Remove(gameObject);

        // destroy this object
        Destroy(gameObject);
    }
}
