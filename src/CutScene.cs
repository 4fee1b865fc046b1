/*
 * Runs a scripted briefing. Two seconds after Start, ConversationStarted shows the dialog and,
 * keyed by index, plays a commander animation and types one line through StartTextAnimation. The
 * Next button is hidden while a line types and shown when it finishes. NextClicked sets
 * advanceToNextDialog so the next call moves index forward, and SkipClicked stops the typing and
 * shows the whole line. The final reply starts EnableMission, which picks the player controller,
 * sets the level, shows the objective and hides the cut scene.
 */
using UnityEngine;
using System.Collections;

public class CutScene : MonoBehaviour {
	public ChangeAnimation armyCommanderAnimations;
	public GameObject dialogObj;
	public UnityEngine.UI.Image dialogImage;
	public UnityEngine.UI.Text dialogText;
	public GameObject nextButton;
	public Sprite sargent;
	public Sprite commando;
	public GameManager gameManager;
	public SoundManager soundManager;

	private bool advanceToNextDialog;
	private bool showText;
	/// <summary>
	/// Starts at -1 so the first advance in ConversationStarted makes it 0, the first line.
	/// </summary>
	private int index = -1;
	private string str;
	/// <summary>
	/// Holds the running typing coroutine. Null means no line is being typed, which SkipClicked
	/// checks.
	/// </summary>
	private Coroutine printCo = null;
	
	void Start(){

		advanceToNextDialog = true;
		Invoke ("ConversationStarted", 2);
	}

	void ConversationStarted(){

		dialogObj.SetActive(true);
		// Without the advance flag, index stays put and showText is already false, so no branch
		// runs and an extra call only re-shows the dialog object.
		if(advanceToNextDialog){
			advanceToNextDialog = false;
			showText = true;
			dialogText.text = "";
			nextButton.SetActive(false);
			index++;
		}
		
		if(index == 0 && showText){
			showText = false;
			armyCommanderAnimations.PlayTalkingAnimation();
			str = "Good to see you all so early in the morning at the training course.";
			printCo = StartCoroutine(StartTextAnimation());
		}else if(index == 1 && showText){
			showText = false;
			armyCommanderAnimations.PlayTalking2Animation();
			str = "Welcome to the Survival Island.";
			printCo = StartCoroutine(StartTextAnimation());
		}else if(index == 2 && showText){
			showText = false;
			armyCommanderAnimations.PlayTalkingAnimation();
			str = "For the next few days you will be going through different trainings and survival missions.";
			printCo = StartCoroutine(StartTextAnimation());
		}else if(index == 3 && showText){
			showText = false;
			armyCommanderAnimations.PlayTalkingAnimation();
			str = "Be prepared to face the worst of the conditions and survive against all odds.";
			printCo = StartCoroutine(StartTextAnimation());
		}else if(index == 4 && showText){
			showText = false;
			armyCommanderAnimations.PlayTalkingAnimation();
			str = "The final survivalist will be acclaimed as the Real Army Commando.";
			printCo = StartCoroutine(StartTextAnimation());
		}else if(index == 5 && showText){
			showText = false;
			armyCommanderAnimations.PlayTalking2Animation();
			str = "Have I Made myself clear?";
			printCo = StartCoroutine(StartTextAnimation());
		}else if(index == 6 && showText){
			showText = false;
			// Indices 6 and 8 are the player's replies, so the portrait switches to commando here
			// and back to sargent at 7.
			dialogImage.sprite = commando;
			YesSirDialog();
		}else if(index == 7 && showText){
			showText = false;
			dialogImage.sprite = sargent;
			armyCommanderAnimations.PlayTalking2Animation();
			str = "Come'on! let's begin your first day at the training";
			printCo = StartCoroutine(StartTextAnimation());
		}else if(index == 8 && showText){
			showText = false;
			dialogImage.sprite = commando;
			// Past index 8 no branch matches, so another Next click only clears the text and hides
			// the button until EnableMission closes the scene.
			RogerDialog();
		}
	}

	public void NextClicked(){
		soundManager.PlayButtonClickedSound ();
		advanceToNextDialog = true;
		ConversationStarted();
	}

	public void SkipClicked(){
		soundManager.PlayButtonClickedSound ();
		if(printCo != null)
		{
			StopCoroutine(printCo);
			// The full string is written at once because typing may have stopped mid-line. The
			// button is shown here because the coroutine's own ending never runs.
			dialogText.text = str;
			armyCommanderAnimations.PlayIdleAnimation();
			nextButton.SetActive(true);
		}
	}

	public void YesSirDialog(){
		armyCommanderAnimations.PlayIdleAnimation();
		str = "Yes Sir";
		printCo = StartCoroutine(StartTextAnimation());
	}

	public void RogerDialog(){
		armyCommanderAnimations.PlayIdleAnimation();
		str = "Roger!";
		printCo = StartCoroutine(StartTextAnimation());
		StartCoroutine(EnableMission());
	}

	/// <summary>
	/// Appends one character every 0.08 s, so "Roger!" (6 characters) takes 0.48 s. The text must
	/// be cleared first, which ConversationStarted does on each advance.
	/// </summary>
	IEnumerator StartTextAnimation(){
		int i = 0;
		while(i < str.Length){
			dialogText.text += str[i];
			yield return new WaitForSeconds(0.08f);
			i++;
		}
		printCo = null;
		armyCommanderAnimations.PlayIdleAnimation();
		nextButton.SetActive(true);
	}

	IEnumerator EnableMission() {
		yield return new WaitForSeconds(2.5f);
		// SendMessage calls the selection method by name on the GameManager's object, so renaming
		// those methods breaks this only at run time.
		if(MyGlobalVariables.Is3rdPerson())
			gameManager.SendMessage("Select3rdPersonController");
		else
			gameManager.SendMessage("Select1stPersonController");
		gameManager.SetLevel();
		gameManager.uiHandlerScript.ShowObjectiveDialogue();
		dialogObj.SetActive(false);
		gameObject.SetActive(false);
	}
}
