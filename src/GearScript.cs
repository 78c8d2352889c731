/*
 * Drives one of a pair of 2D gears whose spin rate and teeth follow the player data held by the
 * WICGameManager singleton. FixedUpdate converts speed / reducer into the Rigidbody2D's angular
 * velocity, with the sign set by isLeft and the result scaled by _reduceSpeed. Update tints the
 * outer ring while a booster is active. Whenever the tooth count or tooth size changes, Update
 * destroys all teeth and has RearrangeTooths lay out and scale new ones around the rim. SlowSpeed,
 * StopRotate and ResumeRotate change only the _reduceSpeed multiplier and the mask's visibility.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using RaldaNo.GameObjects.Components;

public class GearScript : MonoBehaviour
{
    public GameObject toothPrefab;
    public bool isLeft = true;
    public SpriteRenderer donutOutside;
    public SpriteRenderer coreOutside;
    public Transform mask;

    /// <summary>
    /// Gear size in world units; half of it is the rim radius that the teeth are placed on.
    /// </summary>
    const float GearDiameter = 3.2f;
    const float ToothHeight = 0.18f;

    WICGameManager _gameManager;
    Rigidbody2D _rb2D;
    private float _revSpeed;
    private int _toothCount;
    private int _toothSize;
    /// <summary>
    /// Multiplier on angular velocity: 1 is normal, 0.7 is slowed and 0 is stopped.
    /// </summary>
    private float _reduceSpeed;

    ArrayList _toothList = new ArrayList();

    private void Awake()
    {
        _rb2D = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        _gameManager = Singleton<WICGameManager>.Instance;
        _revSpeed = 0;
        // _toothList is empty here, so _toothCount starts at 0 and the first Update with a nonzero
        // tooth count builds the teeth.
        _toothCount = _toothList.Count;
        _toothSize = 0;
        _reduceSpeed = 1;
    }


    // Update is called once per frame
    void Update()
    {
        if(_gameManager.playerData.boosterTime > 0)
        {
            donutOutside.color = Color.red;
        }
        else
        {
            donutOutside.color = Color.white;
        }

        // A change in either value tears down every tooth and rebuilds the whole set, rather than
        // adjusting it.
        if(_toothCount != _gameManager.playerData.tooths.current || _toothSize != _gameManager.playerData.toothSize.current)
        {
            _toothSize = _gameManager.playerData.toothSize.current;
            _toothCount = _gameManager.playerData.tooths.current;
            foreach(GameObject tmp in _toothList)
            {
                Destroy(tmp);
            }

            _toothList.Clear();
            RearrangeTooths();
        }
    }

    private void FixedUpdate()
    {
        if (isLeft == true)
        {
            // The float cast makes the division floating point even if both values are integers; a
            // left gear turns in the negative direction, which is clockwise in Unity 2D.
            _revSpeed = -(float)_gameManager.playerData.speed.current / _gameManager.playerData.reducer.current;
        }
        else
        {
            _revSpeed = (float)_gameManager.playerData.speed.current / _gameManager.playerData.reducer.current;
        }
        // Converts revolutions per minute to degrees per second; for example, speed 30 with
        // reducer 2 gives 15 rpm, which is 90°/s before the multiplier.
        _rb2D.angularVelocity = (_revSpeed * 360f / 60f) * _reduceSpeed;
    }

    void RearrangeTooths()
    {
        float angle = 360;
        Vector3 origin = transform.position;
        
        float r = GearDiameter/2;
        // i runs from _toothCount down to 1, so rotation = alpha*i − 360 ranges from 0 to alpha −
        // 360. A right gear is shifted back by a further half step so that its teeth fall between
        // the left gear's teeth.
        float alpha = angle / _toothCount;

        for (int i = _toothCount; i > 0; i--)
        {
            GameObject newTooth = Instantiate(toothPrefab, transform);

            float rotation = alpha * i;
            if (!isLeft)
            {
                rotation -= alpha / 2;
            }
            rotation -= angle;
            
            newTooth.transform.rotation = Quaternion.Euler(new Vector3(0, 0,rotation));
            newTooth.name = newTooth.name + i;

            // Half the scaled tooth height, so that the tooth's center sits outside the rim; for
            // example, size 10 gives scale 1 and a radius of 1.6 + 0.09 = 1.69.
            float toothR = ToothHeight * _toothSize / 10 / 2;
            float radius = r + toothR;

            // The four branches place the tooth at −rotation degrees clockwise from straight up,
            // at origin + radius * (sin(−rotation), cos(rotation)). Each branch computes y from a
            // folded angle and x from the Pythagorean relation, then applies that quadrant's
            // signs. Example: rotation −120 gives the folded angle 60, so the tooth is at
            // (+0.866r, −0.5r).
            if (rotation < -270)
            {

                float rotationComp = angle + rotation;
                float y = radius * Mathf.Cos(rotationComp * Mathf.Deg2Rad);
                float xPowAbs = Mathf.Pow(radius, 2) - Mathf.Pow(y, 2);
                float x = Mathf.Sqrt(xPowAbs);

                newTooth.transform.position = new Vector3(origin.x - x, origin.y + y, newTooth.transform.position.z);
            } else if( rotation < -180)
            {
                float rotationComp = angle/2 - (angle + rotation);
                float y = radius * Mathf.Cos(rotationComp * Mathf.Deg2Rad);
                float xPowAbs = Mathf.Pow(radius, 2) - Mathf.Pow(y, 2);
                float x = Mathf.Sqrt(xPowAbs);

                newTooth.transform.position = new Vector3(origin.x - x, origin.y - y, newTooth.transform.position.z);
            } else if (rotation < -90)
            {
                float rotationComp = angle / 2 + rotation;
                float y = radius * Mathf.Cos(rotationComp * Mathf.Deg2Rad);
                float xPowAbs = Mathf.Pow(radius, 2) - Mathf.Pow(y, 2);
                float x = Mathf.Sqrt(xPowAbs);

                newTooth.transform.position = new Vector3(origin.x + x, origin.y - y, newTooth.transform.position.z);
            }
            else
            {
                float rotationComp = rotation;
                float y = radius * Mathf.Cos(rotationComp * Mathf.Deg2Rad);
                float xPowAbs = Mathf.Pow(radius, 2) - Mathf.Pow(y, 2);
                float x = Mathf.Sqrt(xPowAbs);

                newTooth.transform.position = new Vector3(origin.x + x, origin.y + y, newTooth.transform.position.z);
            }
            

            if (isLeft)
            {
                newTooth.tag = CMacros.kTagLeftTooth;
            }
            else
            {
                newTooth.tag = CMacros.kTagRightTooth;
            }
            _toothList.Add(newTooth);
        }
        ResizeTooths();
    }


    void ResizeTooths()
    {
        // Tooth size is in tenths of the prefab's scale; z is kept as it is.
        float scale = _toothSize / 10f;

        foreach (GameObject tmp in _toothList)
        {
            tmp.transform.localScale = new Vector3(scale, scale, tmp.transform.localScale.z);
        }
    }
    public void SlowSpeed()
    {
        _reduceSpeed = 0.7f;
    }

    public void StopRotate()
    {
        // Stopping shows the mask, and ResumeRotate hides it again.
        mask.gameObject.SetActive(true);
        _reduceSpeed = 0;
    }

    private void OnDoingUpdateProgress(float val){
        _reduceSpeed = val;
    }

    private void OnCompleteUpdateProgress(){
        ResumeRotate();
    }

    public void ResumeRotate()
    {
        _reduceSpeed = 1;
        mask.gameObject.SetActive(false);
    }

}
