using System;
/// <summary>
/// Unity serializes only the public fields below, by field name, so renaming one stops older saved
/// values from loading into it. Cash can be spent, while cashEarned and xpEarned are lifetime
/// totals that only a caller raising them changes. Keeping racesWon within racesFinished within
/// racesStarted is left to callers.
/// </summary>
[System.Serializable]
/// <summary>
/// Класс ProfileData хранит игровые данные профиля игрока,
/// включая информацию о кошельке, прогрессии и статистике.
/// </summary>
public class ProfileData
{
    /// <summary>
    /// Имя пользователя.
    /// </summary>
    public string username;

    /// <summary>
    /// Текущее количество наличных у игрока.
    /// </summary>
    public long cash;

    /// <summary>
    /// Текущие очки опыта игрока.
    /// </summary>
    public long xp;

    /// <summary>
    /// общее количество полученного кеша
    /// </summary>
    public long cashEarned;
    /// <summary>
    /// общее количество покупок для апгрейдов
    /// </summary>
    public int upgradesPurchased;
    /// <summary>
    /// общее количество полученного опыта
    /// </summary>
    public long xpEarned;
    /// <summary>
    /// общее количество времени проведенного в игре
    /// </summary>
    public float gameplayTime;
    /// <summary>
    /// количество начатых гонок
    /// </summary>
    public int racesStarted;
    /// <summary>
    /// количество завершенных гонок
    /// </summary>
    public int racesFinished;
    /// <summary>
    /// количество гонок завершенных в первом месте
    /// </summary>
    public int racesWon;

    /// <summary>
    /// Флаг разблокировки всех машин и треков.
    /// </summary>
    public bool allUnlocked;
}
