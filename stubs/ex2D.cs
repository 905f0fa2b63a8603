// Stand-in for the ex2D sprite add-on: a text sprite and a sprite animation, with the members that
// the scripts use.
using UnityEngine;

public class exSpriteFont : Component {
	public string text;
}

public class exSpriteAnimation : Component {
	public string playing;
	public void Play(string name) => playing = name;
}
