// Stand-in for the TextFx text animation asset (not its code): a UI Text whose animation is only noted.
namespace TextFx {
    public class TextFxUGUI : UnityEngine.UI.Text {
        public TextFxAnimationManager AnimationManager = new TextFxAnimationManager();

        public void SetText(string value) { text = value; }
    }

    public class TextFxAnimationManager {
        /// <summary>The animation last started, -1 before any; nothing is drawn.</summary>
        public int playing = -1;

        public void PlayAnimation(float delay, int index) { playing = index; }
    }
}
