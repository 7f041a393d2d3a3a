/*
 * Russian (RU) and Ukrainian (UA) texts for autobalance, win, draw and countdown messages. The
 * suffixes start with a space or a dash and the prefix ends with a space, so each joins directly
 * to a name or a number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class MenuLang
{
    public static string ChangeComandRU = "АВТОБАЛАНС: команда изменена!";
    public static string ChangeComandUA = "АВТОБАЛАНС: команду змінено!";
    public static string RedTeamWinRU = "Красная команда";
    public static string BlueTeamWinRU = "Синяя команда";
    public static string DrawRU = "Ничья!";
    public static string InfectedWinRU = "Заражённые";
    public static string SurvWinRU = "Выжившие";
    public static string WinTextRU = " — победа!";
    public static string PlayersTextRU = " игроков";
    public static string NewGameStartedInRU = "Новая игра начнётся через ";
    public static string ReadTeamWinUA = "Червона команда";
    public static string BlueWinTeamUA = "Синя команда";
    public static string DrawUA = "Нічия!";
    public static string InfectedWinUA = "Заражені";
    public static string SurvWinUA = "Ті, хто вижив";
    public static string WinTextUA = " — перемога!";
    public static string PlayersTextUA = " гравців";
    public static string NewGameStartedInUA = "Нова гра почнеться через ";
}
