// 刺客身份（JailScene 按此顺序索引）
public enum PlayerController { YellowKiller, Woman, Clown, GreenDrinkSteward, RedDrinkSteward }
