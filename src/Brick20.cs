/*
 * Medium brick that breaks when it is ground between a gear and the opposite tooth. Stay callbacks
 * set the contact flags, and Update adds up grinding time while a gear and the opposite tooth are
 * both touching. Once that time passes 0.025 s, the brick explodes: it spawns a particle effect
 * and three Brick10 fragments at its position, leaves the manager's brick list and destroys
 * itself. A brick that leaves through the ExitBarrier trigger pays money and experience instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RaldaNo.GameObjects.Components;

public class Brick20 : BrickBase
{
    // Time inteval for taking power to life
    private float inteval;

    // Start is called before the first frame update
    void Start()
    {
        _gameManager = Singleton<WICGameManager>.Instance;
        // Life scales with level, so level 4 gives 40, but the explosion here is timed by inteval,
        // not by life.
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
        // Grinding means a left gear with a right tooth or a right gear with a left tooth, so the
        // brick is wedged across the gap.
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
            // The _isExploaded check stops further stay callbacks in the same physics step from
            // spawning a second set of fragments before the destroy takes effect.
            if (inteval >= 0.025f && !_isExploaded)
            {
                Expload();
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

    IEnumerator StartExpload()
    {
        yield return new WaitForSeconds(0.3f);

        Expload();
    }

    protected override void Expload()
    {
        base.Expload();

        // instantiate brick breaking paritcle effect
        Vector3 _position = transform.position;
        // The effect gets the same parent as the brick and is tracked in the manager's particles
        // list.
        GameObject _go = Instantiate(_gameManager.brickExploadParticlePrefab, transform.parent);
        _go.transform.position = _position;
        _gameManager.particles.Add(_go);

        // Runs three times, for i = 2, 1, 0, and every fragment starts at the same position.
        for (int i = 2; i >= 0; i--)
        {
            // generate fragmental brick 
            _gameManager.GenerateBrick10(_position);
        }

        // remove self gameobject from brick array
        _gameManager.bricksArray.Remove(gameObject);

        // destroy this object
        Destroy(gameObject);
    }
}
