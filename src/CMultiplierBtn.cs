/*
 * Shows multiplierAlert after the pointer has been held on this object for half a second, and
 * hides it on release. OnPointerDown resets the timer. Update adds frame time while the pointer is
 * held, and _invoked stops the alert being re-shown until the next release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CMultiplierBtn : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerExitHandler
{

    public GameObject multiplierAlert;

    const float INTEVAL = 0.5f; // 长按0.5秒

    float _delay;
    bool _isDown;
    bool _invoked;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (_isDown && !_invoked)
        {
            _delay += Time.deltaTime;
            if (_delay >= INTEVAL)
            {
                multiplierAlert.SetActive(true);
                _invoked = true;
            }
        }

    }




    public void OnPointerDown(PointerEventData eventData)
    {
        _delay = 0;
        _isDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _isDown = false;
        _invoked = false;
        multiplierAlert.SetActive(false);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving only stops the timer. An alert that is already shown stays visible, and _invoked
        // stays set, until OnPointerUp.
        _isDown = false;
    }
}
