using UnityEngine;

/// <summary>
/// The loading screens and shared art that every scene uses.
/// </summary>
public class GlobalGUI : SingletonMono<GlobalGUI>
{
    public LoadMainMenu loadMainMenu;
    public LoadBattle loadBattle;
    public LoadUIView loadUIView;
    public Material GrayscaleMaterial;
    public Sprite QuestionSprite;
    public Sprite PlayerTournamentBGSprite;
}
