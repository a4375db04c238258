/*
 * Snaps a horizontal ScrollRect to whole pages, one per child of its content. It snaps after a
 * drag ends and when the Next or Previous button is clicked. Awake works out the page offsets once
 * from the content width. SetPage moves the content to the offset of the current page and shows
 * only the arrows that lead to another page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
[AddComponentMenu("UI/Extensions/Horizontal Scroll Snap")]
public class HorizontalScroll : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
	private ScrollRect _scrollRect;
	private RectTransform _containRectTrans;
	private int _pages;
	private int _currentPage;
	private int _startPage = 1;
	private bool _left;
	private float _width;
	List<Vector2> _positions = new List<Vector2>();
	private float _speed = 30.0f;
	public GameObject Next;
	public GameObject Previous;
	private void Awake()
	{
		_scrollRect = GetComponent<ScrollRect>();
		_containRectTrans = _scrollRect.content;
		_pages = _containRectTrans.childCount;
		// Pages are taken as equal width. Content 3000 wide with 3 children gives a width of 1000
		// and offsets 0, -1000 and -2000.
		_width = _containRectTrans.rect.width / _pages;
		_left = false;
		_pages = _containRectTrans.childCount;
		if (_pages > 0)
		{
			for (var i = 0; i < _pages; i++)
			{
				_positions.Add (new Vector2 (-i * _width, 0));
			}
		}
	}

	private void Start()
	{
		Previous.SetActive (false);
		Next.GetComponent<Button> ().onClick.AddListener (NextClick);
		Previous.GetComponent<Button> ().onClick.AddListener (PreviousClick);
	}
	void PreviousClick ()
	{
		_currentPage--;
		SetPage ();
	}

	void NextClick ()
	{
		_currentPage++;
		SetPage ();
	}

	public void OnBeginDrag (PointerEventData eventData)
	{
		_left = false;
	}

	public void OnEndDrag (PointerEventData eventData)
	{
		// Rounds to the nearest page. With a width of 1000, x = -1400 gives (1400+500)/1000 = 1.9,
		// which truncates to page 1, and x = -1600 gives page 2. A positive x gives 0 or a
		// negative page, which the clamps below correct.
		_currentPage = (int)(-(_containRectTrans.anchoredPosition.x - _width / 2) / _width);
		print(_currentPage);
		if (_currentPage > _pages - 1)
		{
			_currentPage = _pages - 1;
		}

		if (_currentPage < 0)
		{
			_currentPage = 0;
		}
		SetPage ();
	}

	void SetPage ()
	{
		// The click handlers don't clamp _currentPage; hiding the arrows at either end is what
		// keeps the page index in range.
		_containRectTrans.anchoredPosition = _positions [_currentPage];
		if (_currentPage == 0) {
			if (Previous != null) {
				Previous.SetActive (false);
			}
			if (Next != null) {
				Next.SetActive (true);
			}
		} else if (_currentPage == _pages - 1) {
			if (Next != null) {
				Next.SetActive (false);
			}
			if (Previous != null) {
				Previous.SetActive (true);
			}
		} else {
			if (Next != null && Previous != null) {
				Next.SetActive (true);
				Previous.SetActive (true);
			}
		}
	}

	public void OnDrag (PointerEventData eventData)
	{
	}
}
