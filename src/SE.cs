/// <summary>
/// Sound effect indexes for soundManager_script.playSoundEffect: 1 the wrong answer, 2 a held coin put
/// back, 3 the right answer (the star).
/// </summary>
public enum SE
{
    wrong = 1,
    anwsSecet = 2,
    star = 3
}
