/*
 * Turns touch or arrow-key input into a normalized direction in Delta and raises OnStartMove,
 * OnMove and OnEndMove. Pointer events record the touch in _tempPosition and set _onDrag. While
 * _onDrag is set, Update raises OnMove every frame and eases the thumb toward the touch, no
 * further than Radius from the base. Once it clears, the base eases back to where it started. The
 * saved mode changes the base. Dynamic2 and Dynamic3 recentre it on the touch at press, while
 * Dynamic1 and Dynamic3 drag it along once the thumb is more than Radius away.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[System.Serializable]
public class JoytickControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	public Canvas MyCanvas;
	public RectTransform Joytick;
	public RectTransform Thumb;
	private Vector2 _defaultPosition;
	private bool _onDrag;
	private Vector2 _tempPosition;
	public UnityEvent OnStartMove;
	public UnityEvent OnMove;
	public UnityEvent OnEndMove;

	public bool IsDynamic;
	public float Radius;
	public bool IsCustumnRadius;
	public bool UseWithKeyBoard;

	[System.Serializable]
	public class OnMoveHandler : UnityEvent<Vector2>
	{
		
	}
	public JoytickMode JoytickMode;

	public Vector2 Delta;

	public bool isShowEvents = true;
	public bool isShowSprite = true;
	public bool isShowJoytickMode = true;

	private void Start()
	{
		// When nothing has been saved under "Joytick", the key reads as 2, which is then cast to
		// JoytickMode.
		JoytickMode = (JoytickMode)PlayerPrefs.GetInt("Joytick",2);
		MyCanvas = transform.parent.GetComponent<Canvas>();
		_defaultPosition = Joytick.anchoredPosition;

		if (!IsCustumnRadius)
		{
			// Radius is how far the thumb centre can travel inside the base. A base 200 wide with
			// a thumb 80 wide gives (200-80)/2 = 60.
			Radius = Joytick.sizeDelta.x - Thumb.sizeDelta.x;
			Radius /= 2.0f;
		}
	}

	private void Update()
	{
		if (!_onDrag)
		{
			// Radius also sets the speed here. With Radius 60 at 60 fps the factor is 1, so the
			// base snaps home at once, because Lerp clamps factors above 1.
			Joytick.anchoredPosition3D = Vector2.Lerp(Joytick.anchoredPosition, _defaultPosition, Time.deltaTime*Radius);
			Thumb.anchoredPosition = Joytick.anchoredPosition;
		}
		else
		{
			// StaticMode runs on every drag frame in every mode, so the thumb always stays within
			// Radius of the base.
			UpdateJoytick();
			StaticMode();
		}

		// Keyboard input applies only while no touch drag is active. Up wins over down, down over
		// left, and left over right. OnEndMove fires on the frame an arrow is released.
		if (UseWithKeyBoard)
		{
			if (!_onDrag)
			{
				if (Input.GetKey(KeyCode.UpArrow))
				{
					Thumb.anchoredPosition = Joytick.anchoredPosition + Vector2.up * Radius;
					Delta = Thumb.anchoredPosition - Joytick.anchoredPosition;
					Delta.Normalize();
					OnMove.Invoke();
				}
				else if (Input.GetKey(KeyCode.DownArrow))
				{
					Thumb.anchoredPosition = Joytick.anchoredPosition + Vector2.down * Radius;
					Delta = Thumb.anchoredPosition - Joytick.anchoredPosition;
					Delta.Normalize();
					OnMove.Invoke();
				}
				else if (Input.GetKey(KeyCode.LeftArrow))
				{
					Thumb.anchoredPosition = Joytick.anchoredPosition + Vector2.left * Radius;

					Delta = Thumb.anchoredPosition - Joytick.anchoredPosition;
					Delta.Normalize();
					OnMove.Invoke();
				}
				else if (Input.GetKey(KeyCode.RightArrow))
				{
					Thumb.anchoredPosition = Joytick.anchoredPosition + Vector2.right * Radius;

					Delta = Thumb.anchoredPosition - Joytick.anchoredPosition;
					Delta.Normalize();
					OnMove.Invoke();
				}
				else if (Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
				{
					OnEndMove.Invoke();
				}
			}
		}
	}

	void OnDrawGizmos()
	{

	}
	
	private void UpdateJoytick()
	{
		OnMove.Invoke();
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		_onDrag = true;
		GetPosition();

		// In the canvas space that ConvertToCanvasPoint returns, the touch height is capped at
		// 400, so neither thumb nor base can be placed above that height.
		if (_tempPosition.y > 400)
		{
			_tempPosition.y = 400;
		}
		if (JoytickMode == JoytickMode.Static)
		{
			StaticMode();
	
		}
		else if (JoytickMode == JoytickMode.Dynamic1)
		{
			Thumb.anchoredPosition = _tempPosition;
			if ((Thumb.anchoredPosition - Joytick.anchoredPosition).magnitude > Radius)
			{
				// Pulls the base toward the thumb until they are exactly Radius apart. With the
				// base at (0,0), the thumb at (100,0) and Radius 60, the base ends up at (40,0).
				Joytick.anchoredPosition = Thumb.anchoredPosition - (Thumb.anchoredPosition - Joytick.anchoredPosition).normalized * Radius;
			}
		}
		else if (JoytickMode == JoytickMode.Dynamic2)
		{
			Thumb.anchoredPosition = _tempPosition;
			Joytick.anchoredPosition = _tempPosition;
		}
		else if (JoytickMode == JoytickMode.Dynamic3)
		{
			Thumb.anchoredPosition = _tempPosition;
			Joytick.anchoredPosition = _tempPosition;
		}

		// Only the direction is reported. A zero offset, as in both recentring modes, stays zero
		// after Normalize.
		Delta = Thumb.anchoredPosition - Joytick.anchoredPosition;
		Delta.Normalize();
		OnStartMove.Invoke();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		OnEndMove.Invoke();
		_onDrag = false;
	}

	public void OnDrag(PointerEventData eventData)
	{
		GetPosition();

		if (_tempPosition.y > 400)
		{
			_tempPosition.y = 400;
		}

		_onDrag = true;

		if (JoytickMode == JoytickMode.Static)
		{
			StaticMode();
		}

		if (JoytickMode == JoytickMode.Dynamic1 || JoytickMode == JoytickMode.Dynamic3)
		{
			// The factor deltaTime*10 makes the thumb trail the finger rather than jump to it.
			Thumb.anchoredPosition = Vector2.Lerp(Thumb.anchoredPosition, _tempPosition, Time.deltaTime * 10.0f);
			if ((Thumb.anchoredPosition - Joytick.anchoredPosition).magnitude > Radius)
			{
				Joytick.anchoredPosition = Thumb.anchoredPosition - (Thumb.anchoredPosition - Joytick.anchoredPosition).normalized * Radius;
			}
		}

		Delta = Thumb.anchoredPosition - Joytick.anchoredPosition;
		Delta.Normalize();
	}

	private void StaticMode()
	{
		// The target is the touch point, or, if the touch is farther than Radius from the base,
		// the point Radius away in the touch's direction. Each call covers a deltaTime*20 share of
		// the remaining distance.
		Thumb.anchoredPosition = (_tempPosition - Joytick.anchoredPosition).magnitude > Radius ? Vector2.Lerp(Thumb.anchoredPosition, Joytick.anchoredPosition + (_tempPosition - Joytick.anchoredPosition).normalized * Radius,Time.deltaTime*20) : Vector2.Lerp(Thumb.anchoredPosition, _tempPosition,Time.deltaTime*20);
	}

	private void GetPosition()
	{
		// With no touches, for example mouse input, _tempPosition keeps its previous value. Among
		// several touches, the first one inside this object's rect is used.
		if (Input.touchCount > 0)
		{
		
			int count = Input.touchCount;
			for (int i = 0; i < count; i++)
			{
				if (CheckPoint(Input.GetTouch(i).position))
				{
					_tempPosition = ConvertToCanvasPoint(Input.GetTouch(i).position);
					break;
				}
			}
		}
	}

	private Vector2 ConvertToCanvasPoint(Vector2 input)
	{
		Vector2 temp;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(MyCanvas.transform as RectTransform, input, MyCanvas.worldCamera, out temp);
		// Adding half the canvas size moves the origin from the canvas centre to its bottom-left
		// corner.
		return temp + MyCanvas.GetComponent<RectTransform>().sizeDelta / 2;
	}

	private bool CheckPoint(Vector2 position)
	{
		if (RectTransformUtility.RectangleContainsScreenPoint(transform as RectTransform, position, MyCanvas.worldCamera))
		{
			return true;
		}

		return false;
	}
}
