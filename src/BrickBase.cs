/*
 * Shared brick behaviour: tracks which gear and tooth the brick touches and holds its life and an
 * exploded flag. On a tooth hit it knocks the brick away and takes the player's power from its
 * life, calling Expload when life runs out. Subclasses override Expload to spawn fragments after
 * the base sets the flag.
 */
using UnityEngine;
using RaldaNo.GameObjects.Components;

public class BrickBase : MonoBehaviour
{
    protected WICGameManager _gameManager;

    protected bool _isStayWithLeftTooth;
    protected bool _isStayWithRightTooth;
    protected bool _isStayWithLeftGear;
    protected bool _isStayWithRightGear;
    protected bool _isStayWithThroughLayer;
    protected bool _isExploaded;
    /// <summary>
    /// Start overwrites this default with level times 10.
    /// </summary>
    protected float life = 10;

    // Start is called before the first frame update
    void Start()
    {
        _gameManager = Singleton<WICGameManager>.Instance;
        life = _gameManager.playerData.level * 10;

        _isStayWithLeftTooth = false;
        _isStayWithRightTooth = false;
        _isStayWithLeftGear = false;
        _isStayWithRightGear = false;
        _isStayWithThroughLayer = false;
        _isExploaded = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// When Brick strikes the two tooth 
    /// </summary>
    /// <param name="collision"></param>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        _gameManager = Singleton<WICGameManager>.Instance;

        GameObject _obj = collision.gameObject;

        if (_obj.tag.Equals(CMacros.kTagLeftTooth) || _obj.tag.Equals(CMacros.kTagRightTooth))
        {
            // Attack to opposite side
            Vector3 normal = new Vector3(collision.contacts[0].point.x, collision.contacts[0].point.y, transform.position.z) - transform.position;
            normal = -normal.normalized;
            GetComponent<Rigidbody2D>().AddForce(normal * _gameManager.playerData.speed.current);

            // Damage is skipped once life is spent, so repeated hits on a dying brick don't push
            // it further below zero.
            if (life > 0)
            {
                life -= _gameManager.playerData.power.current;

                if (life <= 0 && !_isExploaded)
                {
                    Expload();
                }
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        GameObject _obj = collision.gameObject;

        if (_obj.tag.Equals(CMacros.kTagLeftGear))
        {
            _isStayWithLeftGear = false;
        }
        if (_obj.tag.Equals(CMacros.kTagRightGear))
        {
            _isStayWithRightGear = false;
        }
        if (_obj.tag.Equals(CMacros.kTagLeftTooth))
        {
            _isStayWithLeftTooth = false;
        }
        if (_obj.tag.Equals(CMacros.kTagRightTooth))
        {
            _isStayWithRightTooth = false;
        }
    }

    protected virtual void Expload()
    {
        if (_isExploaded)
            return;

        if (!_isExploaded)
        {
            _isExploaded = true;
        }
    }
}
