/*
 * Runs the end-of-game sequence: it waits, plays a "finish" animation once, and then cycles
 * through numbered screens of text while a white overlay fades out and back in around each one.
 * Update drives everything from a single timer, currentTime, and a phase flag, isTextDisplayed. In
 * the first phase the animation is started after waitingTime seconds. In the second phase each
 * screen runs one fade-out, hold and fade-in cycle, and then SetTextID fills the three labels for
 * the next index. Awake must run before Start, because Start hides the loading object that Awake
 * looks up. The sequence ends by loading scene 0, either on a mouse or touch release during the
 * text phase or once the last screen has passed and the audio has stopped.
 */
using UnityEngine;

/// <summary>
/// Needs an Animation component with a state named "finish" and an AudioSource on the same
/// GameObject, because the Unity shortcut properties animation and audio return null when those
/// components are missing, and every access to them below would throw.
/// </summary>
public class ConclusionManager : MonoBehaviour {
	
	/// <summary>
	/// Top line of each text screen. Every case of SetTextID writes it, either with a heading or
	/// with an empty string.
	/// </summary>
	public GUIText label1;
	/// <summary>
	/// Middle line of each text screen. The last two cases set only this label, so it carries their
	/// whole message.
	/// </summary>
	public GUIText label2;
	/// <summary>
	/// Third line of each text screen. Every case clears it, so it never keeps text left over from
	/// the scene or from an earlier screen.
	/// </summary>
	public GUIText label3;
	/// <summary>
	/// Seconds from the start of the scene until Update starts the "finish" animation. currentTime
	/// is compared against it with a strict greater-than, so the animation starts on the first
	/// frame after the limit is passed. With the default of 3.0 and 60 frames per second, that is
	/// about frame 181.
	/// </summary>
	public float waitingTime = 3.0f;
	/// <summary>
	/// Number of text screens shown, as indexes 0 to screenCount − 1. The default of 36 stops at
	/// index 35. SetTextID has cases up to 43, so that text is reached only when this is raised in
	/// the Inspector. Indexes above 43 match no case and leave the labels unchanged.
	/// </summary>
	public int screenCount = 36;
	/// <summary>
	/// Length in seconds of each fade, both the fade of the white overlay at the start of a screen
	/// and the fade back at its end. One screen lasts 2 × timeToFade + timeToStay, which is 3 s
	/// with both defaults at 1.0. A value of 0 makes both fade windows empty, so neither division
	/// by timeToFade in Update is ever reached.
	/// </summary>
	public float timeToFade = 1.0f;
	/// <summary>
	/// Seconds each screen is held with the overlay fully transparent, between the two fades.
	/// </summary>
	public float timeToStay = 1.0f;
	/// <summary>
	/// White full-screen overlay whose material alpha Update sets on every text-phase frame: 1 is
	/// full white and 0 is fully see-through. Start hides it and Update turns it on when the text
	/// phase begins. Its material must expose a "_Color" property for SetColor to have any effect.
	/// </summary>
	public Renderer whiteScreenRenderer;
	
	/// <summary>
	/// Shared timer, advanced by Time.deltaTime every frame. It is set to 0 when the text phase
	/// starts and again when each new screen begins, so in the text phase it measures time within
	/// the current screen only.
	/// </summary>
	private float currentTime;
	/// <summary>
	/// Index of the screen being shown, passed to SetTextID. After the last screen it keeps rising
	/// by one each frame until the audio stops, and no further SetTextID call is made.
	/// </summary>
	private int currentScreen;
	/// <summary>
	/// Phase flag. It is false while waiting for and playing the animation, and true once text
	/// screens are being cycled. It is only ever set to true here, so the text phase never returns
	/// to the animation phase.
	/// </summary>
	private bool isTextDisplayed;
    /// <summary>
    /// Loading overlay found by tag in Awake. It is stretched to the full screen there and hidden
    /// in Start.
    /// </summary>
    private GameObject mLoadingMenu;

    /// <summary>
    /// Fills label1, label2 and label3 for one screen index. In each case, all seven language
    /// branches assign the same strings, so the stored code matters only in whether it matches one
    /// of the seven codes at all. There is no default case: an index outside 0 to 43 changes
    /// nothing. The language is read again on every call, so a change to the "Language" key while
    /// the roll runs shows up from the next screen on.
    /// </summary>
    private void SetTextID(int textID)
    {
        // PlayerPrefs.GetString returns its default when the "Language" key has never been saved,
        // and that value equals none of the seven codes tested below. In that case no branch runs
        // and the labels keep their previous text.
        string iPhoneLanguage = PlayerPrefs.GetString("Language");

        // Cases are numbered to match currentScreen. Update calls this with 0 when the text phase
        // starts, and then with 1, 2, 3 and so on, once per completed screen cycle.
        switch (textID)
        {
            // Index 0 is requested at the moment the text phase begins, while the overlay alpha
            // drops from 1 to 0 over the first timeToFade seconds. All three labels are blanked,
            // which clears any text the GUIText objects held in the scene.
            case 0:
                // The codes are tested in a fixed order and the first branch whose CompareTo
                // result is 0 runs. CompareTo returns 0 only when the two strings compare as equal
                // under the current culture, so a code with a different letter case is not
                // matched.
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = string.Empty;
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = string.Empty;
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = string.Empty;
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = string.Empty;
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = string.Empty;
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = string.Empty;
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = string.Empty;
                    label3.text = string.Empty;
                }
                // Without a matching code the case simply breaks, which leaves the labels as they
                // were. For index 0 that means any text set on them in the scene stays visible.
                break;

            // Index 1 is a second blank screen. With the defaults, one cycle lasts 2 × 1 + 1 = 3
            // s, so Update requests it about 3 s into the text phase, and the screen stays empty
            // for another full cycle.
            case 1:
                // Same test order as in case 0. Only a match among the seven codes clears the
                // labels, and here they would already be empty from index 0 under the same code.
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = string.Empty;
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = string.Empty;
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = string.Empty;
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = string.Empty;
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = string.Empty;
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = string.Empty;
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = string.Empty;
                    label3.text = string.Empty;
                
                }
            break;

            // First screen with visible text: a heading on label1 and a name on label2. Two cycles
            // of 3 s with the defaults put its request at about 6 s into the text phase, and the
            // overlay then fades from full white to clear over the first second.
            case 2:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Game published by";
                    label2.text = "Northbeam Games";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Game published by";
                    label2.text = "Northbeam Games";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Game published by";
                    label2.text = "Northbeam Games";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Game published by";
                    label2.text = "Northbeam Games";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Game published by";
                    label2.text = "Northbeam Games";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Game published by";
                    label2.text = "Northbeam Games";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Game published by";
                    label2.text = "Northbeam Games";
                    label3.text = string.Empty;
                }
            break;

            // Index 3 follows the same layout, a heading on label1 and a name on label2, and is
            // requested at about 9 s with the defaults. Changing timeToStay to 2 would stretch
            // each cycle to 4 s and move it to about 12 s.
            case 3:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Game design by";
                    label2.text = "Marc Delorme";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Game design by";
                    label2.text = "Marc Delorme";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Game design by";
                    label2.text = "Marc Delorme";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Game design by";
                    label2.text = "Marc Delorme";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Game design by";
                    label2.text = "Marc Delorme";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Game design by";
                    label2.text = "Marc Delorme";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Game design by";
                    label2.text = "Marc Delorme";
                    label3.text = string.Empty;
                }
            break;

            // Index 4. Heading on label1, name on label2, label3 cleared. It is requested after
            // four full cycles, about 12 s into the text phase with the defaults.
            case 4:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Artwork by";
                    label2.text = "Julien Tessier";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Artwork by";
                    label2.text = "Julien Tessier";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Artwork by";
                    label2.text = "Julien Tessier";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Artwork by";
                    label2.text = "Julien Tessier";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Artwork by";
                    label2.text = "Julien Tessier";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Artwork by";
                    label2.text = "Julien Tessier";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Artwork by";
                    label2.text = "Julien Tessier";
                    label3.text = string.Empty;
                }
            break;

            // Index 5, requested at about 15 s with the defaults. Its heading differs from case
            // 4's only in wording, so the two screens look alike apart from their strings.
            case 5:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Artwork also by";
                    label2.text = "Lucas Ferrand";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Artwork also by";
                    label2.text = "Lucas Ferrand";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Artwork also by";
                    label2.text = "Lucas Ferrand";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Artwork also by";
                    label2.text = "Lucas Ferrand";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Artwork also by";
                    label2.text = "Lucas Ferrand";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Artwork also by";
                    label2.text = "Lucas Ferrand";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Artwork also by";
                    label2.text = "Lucas Ferrand";
                    label3.text = string.Empty;
                }
            break;

            // Index 6, about 18 s in with the defaults. As with every text screen, the labels
            // change on the same frame that currentTime is reset, while the overlay is still close
            // to full white from the previous fade-in.
            case 6:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "The cat by";
                    label2.text = "Bulba";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "The cat by";
                    label2.text = "Bulba";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "The cat by";
                    label2.text = "Bulba";
                    label3.text = string.Empty;
                }
                
                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "The cat by";
                    label2.text = "Bulba";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "The cat by";
                    label2.text = "Bulba";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "The cat by";
                    label2.text = "Bulba";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "The cat by";
                    label2.text = "Bulba";
                    label3.text = string.Empty;
                }
            break;

            // Index 7, about 21 s in with the defaults. Each start can lag a little behind the
            // exact multiple of 3 s, because Update sets currentTime to 0 instead of carrying over
            // the part of the frame past the boundary.
            case 7:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Programmed by";
                    label2.text = "Hugo Marchetti";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Programmed by";
                    label2.text = "Hugo Marchetti";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Programmed by";
                    label2.text = "Hugo Marchetti";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Programmed by";
                    label2.text = "Hugo Marchetti";
                    label3.text = string.Empty;
                }
                
                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Programmed by";
                    label2.text = "Hugo Marchetti";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Programmed by";
                    label2.text = "Hugo Marchetti";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Programmed by";
                    label2.text = "Hugo Marchetti";
                    label3.text = string.Empty;
                }
            break;

            // Index 8, about 24 s in with the defaults. At 30 frames per second each dropped
            // overshoot is at most about 1/30 s, so by this screen the lag is at most about 8/30 ≈
            // 0.27 s.
            case 8:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Music by";
                    label2.text = "Paul Renard";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Music by";
                    label2.text = "Paul Renard";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Music by";
                    label2.text = "Paul Renard";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Music by";
                    label2.text = "Paul Renard";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Music by";
                    label2.text = "Paul Renard";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Music by";
                    label2.text = "Paul Renard";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Music by";
                    label2.text = "Paul Renard";
                    label3.text = string.Empty;
                }
            break;

            // Index 9, about 27 s in with the defaults. Heading on label1 and a longer phrase on
            // label2. GUIText does not wrap on its own, so long strings depend on the label's size
            // and anchor in the scene.
            case 9:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Translation";
                    label2.text = "A lot of kind people";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Translation";
                    label2.text = "A lot of kind people";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Translation";
                    label2.text = "A lot of kind people";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Translation";
                    label2.text = "A lot of kind people";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Translation";
                    label2.text = "A lot of kind people";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Translation";
                    label2.text = "A lot of kind people";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Translation";
                    label2.text = "A lot of kind people";
                    label3.text = string.Empty;
                }
            break;

            // Index 10, about 30 s in with the defaults, plus at most about a third of a second of
            // frame overshoot at 30 frames per second.
            case 10:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Voice acting";
                    label2.text = "Bulba";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Voice acting";
                    label2.text = "Bulba";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Voice acting";
                    label2.text = "Bulba";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Voice acting";
                    label2.text = "Bulba";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Voice acting";
                    label2.text = "Bulba";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Voice acting";
                    label2.text = "Bulba";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Voice acting";
                    label2.text = "Bulba";
                    label3.text = string.Empty;
                }
            break;

            // Index 11, about 33 s in with the defaults. Only label1 and label2 carry text, as in
            // the cases before it.
            case 11:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Meowmeow";
                    label2.text = "Meow";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Meowmeow";
                    label2.text = "Meow";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Meowmeow";
                    label2.text = "Meow";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Meowmeow";
                    label2.text = "Meow";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Meowmeow";
                    label2.text = "Meow";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Meowmeow";
                    label2.text = "Meow";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Meowmeow";
                    label2.text = "Meow";
                    label3.text = string.Empty;
                }
            break;

            // Index 12, about 36 s in with the defaults. label2 holds a single short word here, so
            // this screen's layout depends entirely on where label2 is placed in the scene.
            case 12:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Stand by";
                    label2.text = "me";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Stand by";
                    label2.text = "me";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Stand by";
                    label2.text = "me";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Stand by";
                    label2.text = "me";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Stand by";
                    label2.text = "me";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Stand by";
                    label2.text = "me";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Stand by";
                    label2.text = "me";
                    label3.text = string.Empty;
                }
            break;

            // Index 13, about 39 s in with the defaults. Heading on label1, name on label2.
            case 13:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Sushi cooked by";
                    label2.text = "Gordon Ramsay";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Sushi cooked by";
                    label2.text = "Gordon Ramsay";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Sushi cooked by";
                    label2.text = "Gordon Ramsay";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Sushi cooked by";
                    label2.text = "Gordon Ramsay";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Sushi cooked by";
                    label2.text = "Gordon Ramsay";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Sushi cooked by";
                    label2.text = "Gordon Ramsay";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Sushi cooked by";
                    label2.text = "Gordon Ramsay";
                    label3.text = string.Empty;
                }
            break;
	
            // Index 14, about 42 s in with the defaults. Its label2 text is a phrase rather than a
            // name, with the same two-line layout.
            case 14:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Duck's sound";
                    label2.text = "Quack quack";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Duck's sound";
                    label2.text = "Quack quack";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Duck's sound";
                    label2.text = "Quack quack";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Duck's sound";
                    label2.text = "Quack quack";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Duck's sound";
                    label2.text = "Quack quack";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Duck's sound";
                    label2.text = "Quack quack";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Duck's sound";
                    label2.text = "Quack quack";
                    label3.text = string.Empty;
                }
            break;
	
            // Index 15, about 45 s in with the defaults. label1 carries one of the longest
            // headings in the switch, so it is the most likely to run past the screen edge on a
            // narrow display.
            case 15:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Game designer's relationship status";
                    label2.text = "Single";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Game designer's relationship status";
                    label2.text = "Single";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Game designer's relationship status";
                    label2.text = "Single";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Game designer's relationship status";
                    label2.text = "Single";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Game designer's relationship status";
                    label2.text = "Single";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Game designer's relationship status";
                    label2.text = "Single";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Game designer's relationship status";
                    label2.text = "Single";
                    label3.text = string.Empty;
                }
            break;
	
            // Index 16, about 48 s in with the defaults. The percentage on label2 is plain text
            // and is not computed.
            case 16:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Chances to find love during a staff roll";
                    label2.text = "0.4%";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Chances to find love during a staff roll";
                    label2.text = "0.4%";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Chances to find love during a staff roll";
                    label2.text = "0.4%";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Chances to find love during a staff roll";
                    label2.text = "0.4%";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Chances to find love during a staff roll";
                    label2.text = "0.4%";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Chances to find love during a staff roll";
                    label2.text = "0.4%";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Chances to find love during a staff roll";
                    label2.text = "0.4%";
                    label3.text = string.Empty;
                }
            break;
	
            // Index 17, about 51 s in with the defaults. Heading on label1, name on label2, label3
            // cleared.
            case 17:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Quiddich advisor";
                    label2.text = "J.K. Rowling";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Quiddich advisor";
                    label2.text = "J.K. Rowling";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Quiddich advisor";
                    label2.text = "J.K. Rowling";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Quiddich advisor";
                    label2.text = "J.K. Rowling";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Quiddich advisor";
                    label2.text = "J.K. Rowling";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Quiddich advisor";
                    label2.text = "J.K. Rowling";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Quiddich advisor";
                    label2.text = "J.K. Rowling";
                    label3.text = string.Empty;
                }
            break;
	
            // Index 18, about 54 s in with the defaults. Here label2 is the longer line and label1
            // the shorter one.
            case 18:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "11th command";
                    label2.text = "Bulba thou shalt share with your friends";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "11th command";
                    label2.text = "Bulba thou shalt share with your friends";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "11th command";
                    label2.text = "Bulba thou shalt share with your friends";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "11th command";
                    label2.text = "Bulba thou shalt share with your friends";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "11th command";
                    label2.text = "Bulba thou shalt share with your friends";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "11th command";
                    label2.text = "Bulba thou shalt share with your friends";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "11th command";
                    label2.text = "Bulba thou shalt share with your friends";
                    label3.text = string.Empty;
                }
            break;
	
            // Index 19, about 57 s in with the defaults. It pairs with index 20, which follows one
            // cycle later under a matching heading.
            case 19:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "First ninja";
                    label2.text = "Unidentified";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "First ninja";
                    label2.text = "Unidentified";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "First ninja";
                    label2.text = "Unidentified";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "First ninja";
                    label2.text = "Unidentified";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "First ninja";
                    label2.text = "Unidentified";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "First ninja";
                    label2.text = "Unidentified";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "First ninja";
                    label2.text = "Unidentified";
                    label3.text = string.Empty;
                }
            break;

            // Index 20, about 60 s in with the defaults, the second of the paired headings begun
            // by index 19.
            case 20:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Second ninja";
                    label2.text = "Margaret Thatcher";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Second ninja";
                    label2.text = "Margaret Thatcher";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Second ninja";
                    label2.text = "Margaret Thatcher";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Second ninja";
                    label2.text = "Margaret Thatcher";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Second ninja";
                    label2.text = "Margaret Thatcher";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Second ninja";
                    label2.text = "Margaret Thatcher";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Second ninja";
                    label2.text = "Margaret Thatcher";
                    label3.text = string.Empty;
                }
            break;
	
            // Index 21, about 63 s in with the defaults. Short heading on label1, a full sentence
            // on label2.
            case 21:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Toilets";
                    label2.text = "First on your left after the door";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Toilets";
                    label2.text = "First on your left after the door";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Toilets";
                    label2.text = "First on your left after the door";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Toilets";
                    label2.text = "First on your left after the door";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Toilets";
                    label2.text = "First on your left after the door";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Toilets";
                    label2.text = "First on your left after the door";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Toilets";
                    label2.text = "First on your left after the door";
                    label3.text = string.Empty;
                }
            break;

            // Index 22, about 66 s in with the defaults. Heading on label1, name on label2.
            case 22:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Sound advisor";
                    label2.text = "Ludwig von Beethoven";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Sound advisor";
                    label2.text = "Ludwig von Beethoven";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Sound advisor";
                    label2.text = "Ludwig von Beethoven";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Sound advisor";
                    label2.text = "Ludwig von Beethoven";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Sound advisor";
                    label2.text = "Ludwig von Beethoven";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Sound advisor";
                    label2.text = "Ludwig von Beethoven";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Sound advisor";
                    label2.text = "Ludwig von Beethoven";
                    label3.text = string.Empty;
                }
            break;

            // Index 23, about 69 s in with the defaults. label1 holds the longest heading in the
            // switch.
            case 23:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Player who finished Bulba without tilting the iPhone";
                    label2.text = "Chuck Norris";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Player who finished Bulba without tilting the iPhone";
                    label2.text = "Chuck Norris";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Player who finished Bulba without tilting the iPhone";
                    label2.text = "Chuck Norris";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Player who finished Bulba without tilting the iPhone";
                    label2.text = "Chuck Norris";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Player who finished Bulba without tilting the iPhone";
                    label2.text = "Chuck Norris";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Player who finished Bulba without tilting the iPhone";
                    label2.text = "Chuck Norris";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Player who finished Bulba without tilting the iPhone";
                    label2.text = "Chuck Norris";
                    label3.text = string.Empty;
                }
            break;

            // Index 24, about 72 s in with the defaults. It begins a run of four screens, indexes
            // 24 to 27, that share the same label2 text and differ only in label1.
            case 24:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Bulba the cat";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Bulba the cat";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Bulba the cat";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Bulba the cat";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Bulba the cat";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Bulba the cat";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Bulba the cat";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }
            break;

            // Index 25, about 75 s in with the defaults. Same label2 text as indexes 24, 26 and
            // 27, so only label1 visibly changes between these screens.
            case 25:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Eric Cartman voiced by";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Eric Cartman voiced by";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Eric Cartman voiced by";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Eric Cartman voiced by";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Eric Cartman voiced by";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Eric Cartman voiced by";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Eric Cartman voiced by";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }
            break;

            // Index 26, about 78 s in with the defaults, the third screen of the run with the
            // shared label2 text.
            case 26:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "First man to walk on the moon";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "First man to walk on the moon";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "First man to walk on the moon";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "First man to walk on the moon";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "First man to walk on the moon";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "First man to walk on the moon";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "First man to walk on the moon";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }
            break;

            // Index 27, about 81 s in with the defaults, the last screen of the run with the
            // shared label2 text.
            case 27:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "JFK's assassin";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "JFK's assassin";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "JFK's assassin";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "JFK's assassin";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "JFK's assassin";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "JFK's assassin";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "JFK's assassin";
                    label2.text = "Kim Jong Il";
                    label3.text = string.Empty;
                }
            break;

            // Index 28, about 84 s in with the defaults. It begins a pair, with index 29, whose
            // label2 text is the same.
            case 28:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "45th president of United states";
                    label2.text = "Bulba the cat";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "45th president of United states";
                    label2.text = "Bulba the cat";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "45th president of United states";
                    label2.text = "Bulba the cat";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "45th president of United states";
                    label2.text = "Bulba the cat";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "45th president of United states";
                    label2.text = "Bulba the cat";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "45th president of United states";
                    label2.text = "Bulba the cat";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "45th president of United states";
                    label2.text = "Bulba the cat";
                    label3.text = string.Empty;
                }
            break;

            // Index 29, about 87 s in with the defaults. Its label2 text matches index 28's.
            case 29:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Staff roll by";
                    label2.text = "Bulba the cat";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Staff roll by";
                    label2.text = "Bulba the cat";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Staff roll by";
                    label2.text = "Bulba the cat";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Staff roll by";
                    label2.text = "Bulba the cat";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Staff roll by";
                    label2.text = "Bulba the cat";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Staff roll by";
                    label2.text = "Bulba the cat";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Staff roll by";
                    label2.text = "Bulba the cat";
                    label3.text = string.Empty;
                }
            break;

            // Index 30, about 90 s in with the defaults. One-word heading on label1 and one-word
            // label2.
            case 30:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Plumbing";
                    label2.text = "Mario";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Plumbing";
                    label2.text = "Mario";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Plumbing";
                    label2.text = "Mario";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Plumbing";
                    label2.text = "Mario";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Plumbing";
                    label2.text = "Mario";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Plumbing";
                    label2.text = "Mario";
                    label3.text = string.Empty;
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Plumbing";
                    label2.text = "Mario";
                    label3.text = string.Empty;
                }
            break;

            // Index 31, about 93 s in with the defaults. Heading on label1, name on label2.
            case 31:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Evil crow by";
                    label2.text = "Alfred Hitchcock";
                    label3.text = string.Empty; 
                }

                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Evil crow by";
                    label2.text = "Alfred Hitchcock";
                    label3.text = string.Empty; 
                }

                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Evil crow by";
                    label2.text = "Alfred Hitchcock";
                    label3.text = string.Empty; 
                }

                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Evil crow by";
                    label2.text = "Alfred Hitchcock";
                    label3.text = string.Empty; 
                }

                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Evil crow by";
                    label2.text = "Alfred Hitchcock";
                    label3.text = string.Empty; 
                }

                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Evil crow by";
                    label2.text = "Alfred Hitchcock";
                    label3.text = string.Empty; 
                }

                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Evil crow by";
                    label2.text = "Alfred Hitchcock";
                    label3.text = string.Empty; 
                }
            break;

            // Index 32, about 96 s in with the defaults. Heading on label1, name on label2.
            case 32:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Not appearing in this game";
                    label2.text = "John Cleese";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Not appearing in this game";
                    label2.text = "John Cleese";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Not appearing in this game";
                    label2.text = "John Cleese";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Not appearing in this game";
                    label2.text = "John Cleese";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Not appearing in this game";
                    label2.text = "John Cleese";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Not appearing in this game";
                    label2.text = "John Cleese";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Not appearing in this game";
                    label2.text = "John Cleese";
                    label3.text = string.Empty; 
                }
            break;

            // Index 33, about 99 s in with the defaults. The number inside the heading is literal
            // text.
            case 33:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "First explorer to reach level 60";
                    label2.text = "Christopher Columbus";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "First explorer to reach level 60";
                    label2.text = "Christopher Columbus";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "First explorer to reach level 60";
                    label2.text = "Christopher Columbus";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "First explorer to reach level 60";
                    label2.text = "Christopher Columbus";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "First explorer to reach level 60";
                    label2.text = "Christopher Columbus";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "First explorer to reach level 60";
                    label2.text = "Christopher Columbus";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "First explorer to reach level 60";
                    label2.text = "Christopher Columbus";
                    label3.text = string.Empty; 
                }
            break;

            // Index 34, about 102 s in with the defaults. This is the last screen that still fades
            // back to white when screenCount is 36, because 34 < 36 − 1.
            case 34:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Bulba jump choreography by";
                    label2.text = "Spiderman";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Bulba jump choreography by";
                    label2.text = "Spiderman";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Bulba jump choreography by";
                    label2.text = "Spiderman";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Bulba jump choreography by";
                    label2.text = "Spiderman";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Bulba jump choreography by";
                    label2.text = "Spiderman";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Bulba jump choreography by";
                    label2.text = "Spiderman";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Bulba jump choreography by";
                    label2.text = "Spiderman";
                    label3.text = string.Empty; 
                }
            break;

            // Index 35 is the last index requested with the default screenCount of 36, since 36 −
            // 1 = 35. It arrives about 105 s in. The guard in Update skips its fade back to white,
            // so its text stays visible until the audio stops.
            case 35:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Great singer";
                    label2.text = "Alina Orlova";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Great singer";
                    label2.text = "Alina Orlova";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Great singer";
                    label2.text = "Alina Orlova";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Great singer";
                    label2.text = "Alina Orlova";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Great singer";
                    label2.text = "Alina Orlova";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Great singer";
                    label2.text = "Alina Orlova";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Great singer";
                    label2.text = "Alina Orlova";
                    label3.text = string.Empty; 
                }
            break;

            // Index 36 is reached only when screenCount is at least 37 in the Inspector. With
            // exactly 37 it becomes the last screen, and the fade-skipping guard moves to it. With
            // the defaults for timing it would arrive about 108 s in.
            case 36:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Facial expression advisor";
                    label2.text = "Steven Seagal";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Facial expression advisor";
                    label2.text = "Steven Seagal";
                    label3.text = string.Empty;
                }
                
                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Facial expression advisor";
                    label2.text = "Steven Seagal";
                    label3.text = string.Empty;
                }
                
                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Facial expression advisor";
                    label2.text = "Steven Seagal";
                    label3.text = string.Empty;
                }
                
                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Facial expression advisor";
                    label2.text = "Steven Seagal";
                    label3.text = string.Empty;
                }
                
                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Facial expression advisor";
                    label2.text = "Steven Seagal";
                    label3.text = string.Empty;
                }
                
                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Facial expression advisor";
                    label2.text = "Steven Seagal";
                    label3.text = string.Empty;
                }
            break;

            // Index 37 needs screenCount of at least 38. Each screen added beyond the default
            // lengthens the roll by one full cycle, 3 s with the default timings.
            case 37:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Customer relationship";
                    label2.text = "Darth Vader";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Customer relationship";
                    label2.text = "Darth Vader";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Customer relationship";
                    label2.text = "Darth Vader";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Customer relationship";
                    label2.text = "Darth Vader";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Customer relationship";
                    label2.text = "Darth Vader";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Customer relationship";
                    label2.text = "Darth Vader";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Customer relationship";
                    label2.text = "Darth Vader";
                    label3.text = string.Empty; 
                }
            break;

            // Index 38 needs screenCount of at least 39. Unlike most cases, the name is on label1
            // and the phrase on label2.
            case 38:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Arnold Schwarzenegger";
                    label2.text = "He'll be back";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Arnold Schwarzenegger";
                    label2.text = "He'll be back";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Arnold Schwarzenegger";
                    label2.text = "He'll be back";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Arnold Schwarzenegger";
                    label2.text = "He'll be back";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Arnold Schwarzenegger";
                    label2.text = "He'll be back";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Arnold Schwarzenegger";
                    label2.text = "He'll be back";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Arnold Schwarzenegger";
                    label2.text = "He'll be back";
                    label3.text = string.Empty; 
                }
            break;

            // Index 39 needs screenCount of at least 40. With the default timings it arrives about
            // 117 s into the text phase.
            case 39:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Hair stylist";
                    label2.text = "Captain Kirk";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Hair stylist";
                    label2.text = "Captain Kirk";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Hair stylist";
                    label2.text = "Captain Kirk";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Hair stylist";
                    label2.text = "Captain Kirk";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Hair stylist";
                    label2.text = "Captain Kirk";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Hair stylist";
                    label2.text = "Captain Kirk";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Hair stylist";
                    label2.text = "Captain Kirk";
                    label3.text = string.Empty; 
                }
            break;
	
            // Index 40 needs screenCount of at least 41 and arrives about 120 s in with the
            // default timings.
            case 40:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "Length of this staff roll";
                    label2.text = "Long";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "Length of this staff roll";
                    label2.text = "Long";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "Length of this staff roll";
                    label2.text = "Long";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "Length of this staff roll";
                    label2.text = "Long";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "Length of this staff roll";
                    label2.text = "Long";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "Length of this staff roll";
                    label2.text = "Long";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "Length of this staff roll";
                    label2.text = "Long";
                    label3.text = string.Empty; 
                }
            break;
	
            // Index 41 needs screenCount of at least 42. Heading on label1, name on label2, label3
            // cleared.
            case 41:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = "I should have sell it on eBay";
                    label2.text = "Frodo";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = "I should have sell it on eBay";
                    label2.text = "Frodo";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = "I should have sell it on eBay";
                    label2.text = "Frodo";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = "I should have sell it on eBay";
                    label2.text = "Frodo";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = "I should have sell it on eBay";
                    label2.text = "Frodo";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = "I should have sell it on eBay";
                    label2.text = "Frodo";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = "I should have sell it on eBay";
                    label2.text = "Frodo";
                    label3.text = string.Empty; 
                }
            break;

            // Index 42 needs screenCount of at least 43. label1 is emptied and the whole message
            // sits on label2, so the heading line of the previous screen does not linger.
            case 42:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = "And now for something completely different";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = "And now for something completely different";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = "And now for something completely different";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = "And now for something completely different";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = "And now for something completely different";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = "And now for something completely different";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = "And now for something completely different";
                    label3.text = string.Empty; 
                }
            break;

            // Highest case. With screenCount 44 this is the final screen and keeps its text with
            // no fade back. With screenCount above 44, indexes 44 and up match no case, so this
            // text stays on screen through the remaining cycles.
            case 43:
                if (iPhoneLanguage.CompareTo("CT") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = "THE END";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("DE") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = "THE END";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("EN") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = "THE END";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("ES") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = "THE END";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("FR") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = "THE END";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("JP") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = "THE END";
                    label3.text = string.Empty; 
                }
                
                else if (iPhoneLanguage.CompareTo("KR") == 0)
                {
                    label1.text = string.Empty;
                    label2.text = "THE END";
                    label3.text = string.Empty; 
                }
            break;
        }
    }

    /// <summary>
    /// Runs before Start, which relies on mLoadingMenu already being set.
    /// </summary>
    private void Awake()
    {
        // GameObject.FindWithTag returns null when no active object has the tag, so the scene must
        // contain an active object tagged "Loading" that carries a GUITexture. Otherwise the next
        // line throws.
        mLoadingMenu = GameObject.FindWithTag("Loading");
        // A pixelInset rectangle anchored at (0, 0) with the current screen size makes the loading
        // texture cover the whole screen, for example 480 × 320 pixels on a screen of that size.
        mLoadingMenu.guiTexture.pixelInset = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
    }

	// Use this for initialization
	void Start () {
		// Poses the object at time 0 of the "finish" clip without playing it, so during the
		// waitingTime delay it already shows the animation's first frame.
		gameObject.SampleAnimation(animation["finish"].clip, 0);
		// ClampForever keeps the state playing on its last frame after the clip ends. That keeps
		// animation.isPlaying true, so Update never restarts the clip, and lets normalizedTime
		// grow past 1, which is the signal Update uses to start the text phase.
		animation.wrapMode = WrapMode.ClampForever;
		// The timer starts at 0 so that waitingTime is measured from this first frame.
		currentTime = 0.0f;
		isTextDisplayed = false;
		// The overlay stays hidden during the animation phase. Update turns it on when the first
		// text screen is set.
		whiteScreenRenderer.enabled = false;
        // The loading overlay stretched in Awake is hidden here, so the scene begins without it
        // covering the animation.
        mLoadingMenu.guiTexture.enabled = false; 
	}
	
	// Update is called once per frame
	void Update () {
		// Time.deltaTime is the length of the last frame, so currentTime counts real seconds in
		// either phase. The values it is compared against below are seconds too.
		currentTime += Time.deltaTime;
		
		if(!isTextDisplayed) // first part: animation
		{
			// The !animation.isPlaying test stops the clip from being restarted on later frames.
			// Because of ClampForever it stays true after the first Play call.
			if(currentTime > waitingTime && !animation.isPlaying)
			{
				// With the defaults, this call happens on the first frame after currentTime passes
				// 3.0 s.
				animation.Play("finish");
				// Index 0 is set here, before the text phase begins, so that the first SetTextID
				// call and the later increments start from 0.
				currentScreen = 0;
				
			} else if(animation["finish"].normalizedTime > 1.0f)
			{
				// The overlay becomes visible on the frame the text phase begins. Its alpha is
				// rewritten on this phase's later frames, starting from 1 and falling.
				whiteScreenRenderer.enabled = true;
				// From the next frame on, Update runs only the text-phase branch.
				isTextDisplayed = true;
				// Resetting the timer makes the first screen's fade start at alpha 1: on the next
				// frame currentTime equals that frame's deltaTime, so alpha is close to 1.
				currentTime = 0.0f;
	               // Index 0 matches currentScreen, so the increment at the end of the first cycle
	               // asks for index 1.
	               SetTextID(0);
			}
		} else
        {
            // GetMouseButtonUp(0) is true only on the frame the primary button or touch is
            // released, so a single tap anywhere during the text phase skips the rest of the roll.
            if (Input.GetMouseButtonUp(0))
            {
                // Scene 0 is the first scene in the build list. The rest of this Update still runs
                // on this frame.
                Application.LoadLevel(0);
            }
            
		      // First window of a screen, from 0 to timeToFade. The overlay goes from opaque to
		      // clear, revealing the labels.
		      if (currentTime < timeToFade)
		      {
			     // A fresh copy of white is made each frame, so only its alpha varies and red,
			     // green and blue stay at 1.
			     Color color = Color.white;
			     // With timeToFade = 1 and currentTime = 0.25, alpha = 1 − 0.25 / 1 = 0.75. It
			     // reaches 0 as currentTime nears timeToFade.
			     color.a = 1.0f - currentTime / timeToFade;
			     // "_Color" is the material's main color property. Setting it on renderer.material
			     // changes that renderer's own material instance.
			     whiteScreenRenderer.material.SetColor("_Color", color);
		      }
		      else if (currentTime < (timeToFade + timeToStay))
		      {
			     // Second window, from timeToFade to timeToFade + timeToStay, which is 1 s to 2 s
			     // with the defaults. The overlay is held fully clear so the text can be read.
			     Color color = Color.white;
			     // Alpha is set to exactly 0 so that any overshoot from the last fade-out frame is
			     // removed.
			     color.a = 0.0f;
			     whiteScreenRenderer.material.SetColor("_Color", color);
		      }
		      else if (currentTime < (2.0f * timeToFade + timeToStay))
		      {
			     // artificially end the last transition slightly early
			     if (currentScreen < screenCount - 1)
			     {
				    // Third window, from timeToFade + timeToStay to 2 × timeToFade + timeToStay,
				    // which is 2 s to 3 s with the defaults. The overlay returns to white. On the
				    // last index this block is skipped and the alpha stays at the 0 set during the
				    // hold.
				    Color color = Color.white;
				    // With both defaults at 1 and currentTime = 2.5, alpha = (2.5 − 1 − 1) / 1 =
				    // 0.5. It climbs toward 1 by the end of the window, which matches the alpha of
				    // 1 that the next screen starts from.
				    color.a = (currentTime - timeToFade - timeToStay) / timeToFade;
				    whiteScreenRenderer.material.SetColor("_Color", color);
			     }
		      }
		      else
		      {
			     // Runs on the first frame past 2 × timeToFade + timeToStay. The last screen's
			     // text remains on the labels, and the overlay keeps its last alpha.
			     currentScreen++;

			     // Once the index passes the last screen, SetTextID is no longer called and
			     // currentTime is not reset. This branch therefore runs again every frame, and
			     // currentScreen keeps growing until the audio stops.
			     if (currentScreen >= screenCount)
			     {
				    // Turning off looping lets the current pass of the clip finish instead of
				    // repeating, so the isPlaying test below eventually becomes false.
				    audio.loop = false;

				    // While the music still plays, the last screen's text stays up and nothing
				    // else changes. If no clip is playing at this point, the scene reloads on this
				    // same frame.
				    if (!audio.isPlaying)
				    {
					   // we're done, restart the game
					    Application.LoadLevel(0);
				    }
			     }
			     else
			     {
				    // Starts the next screen's cycle at alpha 1. Any time past the boundary on
				    // this frame is discarded.
				    currentTime = 0.0f;

				    // With currentScreen now 1 or higher, this asks for the next index in the
				    // switch. A value above 43 matches no case.
				    SetTextID(currentScreen);
			     }
		      }
        }
	}

	/// <summary>
	/// Unity calls this with true when the application is paused and with false when it resumes.
	/// Only the resume call does anything here.
	/// </summary>
	private void OnApplicationPause(bool isPause)
	{
		// play the audio again if we resume the game

		if (!isPause)
		{
			// GetInt returns 0 when the "Music" key was never saved, so the audio is restarted
			// only when the value 1 is stored.
			if (PlayerPrefs.GetInt("Music") == 1)
			{
				// This restart also makes the end-of-roll test in Update wait again for
				// audio.isPlaying to turn false before scene 0 is loaded.
				audio.Play();
			}
		}
	}
}
