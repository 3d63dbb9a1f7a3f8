using UnityEngine;

/// <summary>
/// The loading screens and shared art that every scene uses. Its object, with the view and dialog
/// managers under it, lives across scenes.
/// </summary>
public class GlobalGUI : SingletonMono<GlobalGUI>
{
    public LoadMainMenu loadMainMenu;
    public LoadBattle loadBattle;
    public LoadUIView loadUIView;
    public Material GrayscaleMaterial;
    public Sprite QuestionSprite;
    public Sprite PlayerTournamentBGSprite;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
