/*
 * Runs the main menu: Start finds the child UI elements by name, moves the title and buttons
 * off-screen, alternating right and left, and hides the sub-menu panels by scaling them to zero.
 * It then starts a one-time slide-in and an endless background crossfade. TransitionAnimation
 * slides every button out to the right, brings Back in, then runs the caller's callback. Each
 * OnComplete method grows one panel and records it in opened. BackAnimation collapses every
 * recorded panel and slides the buttons back, so opened is the state that links the open and back
 * paths.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour
{
	Image lucid;
	Image nightmare;
	Image deep_sleep;

	Transform title; 
	Transform play; 
	Transform options; 
	Transform credits; 
	Transform controllers; 
	Transform quit;

	Transform glow;

	Transform options_menu;
	Transform back;
	Image controllers_menu;
	Image credits_menu;

	// Animating variables
	float animation_time = 0.5f;
	float animation_time_fast = 0.1f;
	float interval_time = 5.0f;

	// Animation positions
	float startPositionX;
	float startPositionY;

	float simmetricStartPositionX;

	List<Transform> opened = new List<Transform>();

	GameObject raycastResult;

	// Use this for initialization
	public void Start ()
	{
		lucid = transform.FindChild ("Lucid").GetComponent<Image> ();
		nightmare = transform.FindChild ("Nightmare").GetComponent<Image> ();
		deep_sleep = transform.FindChild ("DeepSleep").GetComponent<Image> ();

		title = transform.FindChild ("Title");

		play = transform.FindChild ("Play");

		options = transform.FindChild ("Options");
		credits = transform.FindChild ("Credits");

		controllers = transform.FindChild ("Controllers");
		quit = transform.FindChild ("Quit");

		back = transform.FindChild ("Back");

		controllers_menu = transform.FindChild ("ControllersMenu").GetComponent<Image>();
		options_menu = transform.FindChild ("OptionsMenu");
		credits_menu = transform.FindChild ("CreditsMenu").GetComponent<Image>();

		float width =  GetComponent<RectTransform> ().rect.width;
		float height = GetComponent<RectTransform> ().rect.height;

		// X is half the root's width plus half the title's width, which puts the title one
		// half-width past the root's half-width. For example, width 800 and title width 300 give x
		// = 400 + 150 = 550, and the mirrored x is -550.
		Vector3 startPosition = new Vector3 (width / 2 + title.GetComponent<RectTransform>().rect.width / 2, title.localPosition.y);
		Vector3 simmetricStartPosition = new Vector3 (-startPosition.x, startPosition.y);

		startPositionX = startPosition.x;
		simmetricStartPositionX = simmetricStartPosition.x;

		title.localPosition = startPosition;
		// Play, Credits and Quit start on the left (mirrored x), while Title, Options, Controllers
		// and Back start on the right. OpenAnimation brings all but Back to x = 0.
		play.localPosition = new Vector3 (simmetricStartPosition.x, play.localPosition.y);

		options.localPosition = new Vector3 (startPosition.x, options.localPosition.y);
		credits.localPosition = new Vector3 (simmetricStartPosition.x, credits.localPosition.y);

		controllers.localPosition = new Vector3 (startPosition.x, controllers.localPosition.y);
		quit.localPosition = new Vector3 (simmetricStartPosition.x, quit.localPosition.y);

		back.localPosition = new Vector3 (startPosition.x, back.localPosition.y);

		// The panel is made active but scaled to zero, so it stays invisible until
		// OnCompleteControllers scales it up.
		controllers_menu.gameObject.SetActive (true);
		controllers_menu.transform.localScale = Vector3.zero;

		// One copy of Nightmare's colour with alpha 0 is given to both Nightmare and DeepSleep.
		// DeepSleep therefore also takes Nightmare's RGB, and only Lucid is visible at first.
		Color nightmareColor = nightmare.color;

		nightmareColor.a = 0f;

		nightmare.color = nightmareColor;
		deep_sleep.color = nightmareColor;

		// Only Y is flattened here, because OnCompleteOptions grows the options panel back with
		// DOScaleY alone.
		options_menu.localScale = new Vector3 (options_menu.localScale.x, 0);
		credits_menu.transform.localScale = new Vector3 (credits_menu.transform.localScale.x, 0);

		OpenAnimation ();
		BackgroundAnimation ();
		
	}

	void OpenAnimation() {
		// The ease is set on the sequence itself. The appended tweens play one after another, so
		// six moves of 0.5 s take 3 s in total.
		Sequence s = DOTween.Sequence().SetEase(Ease.OutElastic);

		s.Append (title.DOLocalMoveX(0, animation_time))
			.Append (play.DOLocalMoveX(0, animation_time))
			.Append (options.DOLocalMoveX(0, animation_time))
			.Append (credits.DOLocalMoveX(0, animation_time))
			.Append (controllers.DOLocalMoveX(0, animation_time))
			.Append (quit.DOLocalMoveX(0, animation_time));
	}

	void BackgroundAnimation() {
		// Each Join runs alongside the Append before it, so every step is a 5 s crossfade: Lucid
		// to Nightmare, Nightmare to DeepSleep, then DeepSleep back to Lucid. One 15 s cycle ends
		// where it began, which lets the endless loop repeat without a jump.
		Sequence s = DOTween.Sequence().SetLoops(-1);

		s.Append (lucid.DOFade(0, interval_time))
			.Join (nightmare.DOFade(1, interval_time))
			.Append (deep_sleep.DOFade(1, interval_time))
			.Join (nightmare.DOFade(0, interval_time))
			.Append (lucid.DOFade(1, interval_time))
			.Join (deep_sleep.DOFade(0, interval_time));
	}

	public void TransitionAnimation(TweenCallback callback) {
		// The callback fires only after all seven 0.1 s moves, about 0.7 s. Back is the one
		// element that moves to x = 0 here.
		Sequence s = DOTween.Sequence().SetEase(Ease.InElastic).OnComplete(callback);

		s.Append (title.DOLocalMoveX(startPositionX, animation_time_fast))
			.Append (play.DOLocalMoveX(startPositionX, animation_time_fast))
			.Append (options.DOLocalMoveX(startPositionX, animation_time_fast))
			.Append (credits.DOLocalMoveX(startPositionX, animation_time_fast))
			.Append (controllers.DOLocalMoveX(startPositionX, animation_time_fast))
			.Append (quit.DOLocalMoveX(startPositionX, animation_time_fast))
			.Append (back.DOLocalMoveX(0, animation_time_fast));
	}

	public void BackAnimation() {
		Sequence s = DOTween.Sequence().SetEase(Ease.OutElastic);

		// Back leaves first. Each Join starts a panel collapse at the same moment, and the buttons
		// return one by one only after that group finishes.
		s.Append (back.DOLocalMoveX(startPositionX, animation_time_fast));
		foreach (Transform t in opened) {
			// Each panel leaves the list once its own collapse completes, after the foreach is done,
			// so the list is not changed while the foreach runs over it.
			s.Join (t.DOScaleY(0, animation_time_fast).OnComplete(() => OnCompleteBack(t)));
		}

		s.Append (title.DOLocalMoveX(0, animation_time_fast))
			.Append (play.DOLocalMoveX(0, animation_time_fast))
			.Append (options.DOLocalMoveX(0, animation_time_fast))
			.Append (credits.DOLocalMoveX(0, animation_time_fast))
			.Append (controllers.DOLocalMoveX(0, animation_time_fast))
			.Append (quit.DOLocalMoveX(0, animation_time_fast));
	}

	/// <summary>
	/// Only the Quit button is hidden; its handler stays in place.
	/// </summary>
	public void QuitHack() {
		quit.gameObject.SetActive (false);
	}

	public void QuitGame() {
		Application.Quit ();
	}

	public void OnCompleteBack(Transform t) {
		// Called from each panel's collapse completion in BackAnimation. List.Remove drops only
		// the first matching entry.
		opened.Remove (t);
	}

	public void OnCompleteControllers() {
		// The panel grows uniformly to 1 over 0.25 s. It is recorded as open at once, before the
		// tween finishes.
		controllers_menu.transform.DOScale (1, animation_time / 2f);
		opened.Add (controllers_menu.transform);
	}

	public void OnCompleteOptions() {
		Sequence s = DOTween.Sequence ();

		// The options panel grows on Y only, over the full 0.5 s, to match the flattening done in
		// Start.
		s.Append(options_menu.DOScaleY (1, animation_time));
		opened.Add (options_menu);
	}

	public void OnCompleteCredits() {
		credits_menu.transform.DOScale (1, animation_time / 2f);
		opened.Add (credits_menu.transform);
	}

	public void OnPlay() {
		// Loads the scene at build index 1 asynchronously; the menu keeps running until it is
		// ready.
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (1);
	}
}
