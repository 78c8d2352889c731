/*
 * Controls a breakable body. A tooth hit lowers Life, and a pinch between one side's gear and the
 * opposite side's tooth stops both gears. Collision callbacks keep contact flags; Update adds time
 * while the pinch holds; after 0.1 s a stay callback resumes the gears and calls Explode. Explode
 * spawns CutPieces clones, hands them to cutDelegate and destroys the original. Pieces narrower
 * than minCutSize pay money and experience when they leave through the exit barrier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RaldaNo.GameObjects.Components;

public class Cuttable : MonoBehaviour
{

    WICGameManager _gameManager;
    public Diamond diamondScript;
    public CutDelegate cutDelegate;
    //状态
    public float Life = 10;

    /// <summary>
    /// Number of clones Explode creates. Clones copy this object's current public fields, including
    /// Life and isCuttable.
    /// </summary>
    public int CutPieces = 3;
    public bool isCuttable = true;

    protected bool _isStayWithLeftTooth;
    protected bool _isStayWithRightTooth;
    protected bool _isStayWithLeftGear;
    protected bool _isStayWithRightGear;
    protected bool _isStayWithThroughLayer;
    /// <summary>
    /// True while this body has stopped the gears, so they are resumed exactly once when the pinch
    /// ends or the body explodes.
    /// </summary>
    bool _firstBecome;
    protected bool _isExploaded;

    /// <summary>
    /// Pinch time, added to only in Update while pinched. Only Start resets it, so time from
    /// separate pinches adds up.
    /// </summary>
    float inteval;


    // Use this for initialization
    public void Start()
    {
        _gameManager = WICGameManager.Instance;
        _isStayWithLeftTooth = false;
        _isStayWithRightTooth = false;
        _isStayWithLeftGear = false;
        _isStayWithRightGear = false;
        _firstBecome = false;
        _isStayWithThroughLayer = false;
        inteval = 0;
    }

    private void Update()
    {
        if ((_isStayWithLeftGear && _isStayWithRightTooth) || (_isStayWithRightGear && _isStayWithLeftTooth))
        {
            inteval += Time.deltaTime;
        }
    }


    public void Explode()
    {


        // The tooth-hit path and the pinch path can both reach Explode, and this flag makes the
        // second call do nothing.
        if (_isExploaded)
        {
            return;
        }
        _isExploaded = true;




        Vector3 currentPos = this.transform.position;

        //  Instantiate brick explode effect
        GameObject brickExloded = Instantiate(_gameManager.brickExploadParticlePrefab, this.transform.parent);
        brickExloded.transform.position = currentPos;

        _gameManager.particles.Add(brickExloded);

        List<GameObject> items = new List<GameObject>();
        //  Instantiate子物件
        for (int i = 0; i < CutPieces; i++)
        {
            GameObject o = Instantiate(this.gameObject, this.transform.parent);
            // Clones are scattered within ±0.1 in x and y, placed at z 0, and given a random z
            // rotation.
            o.transform.position = new Vector3(this.transform.position.x + UnityEngine.Random.Range(-0.1f, 0.1f), this.transform.position.y + UnityEngine.Random.Range(-0.1f, 0.1f), 0);
            o.transform.rotation = Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(0f, 360f)));
            items.Add(o);
        }

        if (cutDelegate != null) cutDelegate.Cutted(items);


        // The original is destroyed only after the clones exist and have been passed to the
        // delegate.
        Destroy(this.gameObject);

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {

        GameObject other = collision.gameObject;
        if (other.tag.Equals(CMacros.kTagLeftTooth) || other.tag.Equals(CMacros.kTagRightTooth))
        {
            if (Life > 0 && isCuttable == true)
            {
                Life -= _gameManager.playerData.power.current;
                if (Life <= 0)
                {
                    // If this body had stopped the gears, they are restarted before it explodes so
                    // they are not left stopped.
                    if (_firstBecome)
                    {
                        _gameManager.leftGear.ResumeRotate();
                        _gameManager.rightGear.ResumeRotate();
                    }
                    Explode();
                }
            }
        }
    }


    private void OnCollisionStay2D(Collision2D collision)
    {
        // Bodies narrower than minCutSize record no contacts, so they can never pinch the gears.
        if (diamondScript.Width < diamondScript.minCutSize) return;
        GameObject other = collision.gameObject;
        //well said that this brick get close to gear
        if (other.tag.Equals(CMacros.kTagLeftGear))
        {
            _isStayWithLeftGear = true;
        }
        if (other.tag.Equals(CMacros.kTagRightGear))
        {
            _isStayWithRightGear = true;
        }
        if (other.tag.Equals(CMacros.kTagLeftTooth))
        {
            _isStayWithLeftTooth = true;
        }
        if (other.tag.Equals(CMacros.kTagRightTooth))
        {
            _isStayWithRightTooth = true;
        }

        if ((_isStayWithLeftGear && _isStayWithRightTooth) || (_isStayWithRightGear && _isStayWithLeftTooth))
        {
            if (!_firstBecome)
            {
                _gameManager.leftGear.StopRotate();
                _gameManager.rightGear.StopRotate();
                _firstBecome = true;
            }
            else
            {

            }

            // Explodes once more than 0.1 s of pinch time has accumulated. The _isExploaded check
            // stops a second explosion from later stay callbacks in the same step.
            if (inteval >= 0.1f && !_isExploaded)
            {
                _gameManager.leftGear.ResumeRotate();
                _gameManager.rightGear.ResumeRotate();
                Explode();
            }
        }
        else
        {
            _firstBecome = false;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        GameObject other = collision.gameObject;
        if (other.tag.Equals(CMacros.kTagLeftGear))
        {
            _isStayWithLeftGear = false;
        }
        if (other.tag.Equals(CMacros.kTagRightGear))
        {
            _isStayWithRightGear = false;
        }
        if (other.tag.Equals(CMacros.kTagLeftTooth))
        {
            _isStayWithLeftTooth = false;
        }
        if (other.tag.Equals(CMacros.kTagRightTooth))
        {
            _isStayWithRightTooth = false;
        }

        // the pinch is over, so the gears it stopped turn again
        if (_firstBecome && !((_isStayWithLeftGear && _isStayWithRightTooth) || (_isStayWithRightGear && _isStayWithLeftTooth)))
        {
            _gameManager.leftGear.ResumeRotate();
            _gameManager.rightGear.ResumeRotate();
            _firstBecome = false;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        GameObject other = collision.gameObject;
        // Only pieces already below minCutSize pay out. Larger bodies leaving the trigger are
        // neither paid nor destroyed here.
        if (other.tag.Equals(CMacros.kTagExitBarrier) && diamondScript.Width < diamondScript.minCutSize)
        {
            // get coin and explore in exit region
            WICGameManager.Instance.RaiseMoney(MONEY_TYPE.DIAMOND, diamondScript.Type);
            WICGameManager.Instance.RaiseExp();
            Destroy(this.gameObject);
        }
    }


}
