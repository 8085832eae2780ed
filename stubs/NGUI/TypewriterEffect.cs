// Stand-in for the NGUI plug-in's TypewriterEffect: reveals its UILabel's text a character at a time.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;
	UILabel mLabel;
	string mText;
	int mOffset;
	float mNextChar;

	// The full text is taken on the first frame, so a script may add this, then set the label's text.
	void Update()
	{
		if (mLabel == null)
		{
			mLabel = GetComponent<UILabel>();
			if (mLabel == null) { Destroy(this); return; }
			mText = mLabel.text ?? "";
			mNextChar = Time.realtimeSinceStartup;
			mLabel.text = "";
		}
		float now = Time.realtimeSinceStartup;
		while (mOffset < mText.Length && mNextChar <= now)
		{
			float delay = 1f / Mathf.Max(1, charsPerSecond);
			char c = mText[mOffset];
			if (c == '.' || c == '\n' || c == '!' || c == '?') delay *= 4f;
			mNextChar += delay;
			mLabel.text = mText.Substring(0, ++mOffset);
		}
		if (mOffset >= mText.Length) Destroy(this);
	}
}
