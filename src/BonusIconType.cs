/// <summary>
/// Icon ids as ints; penguin (265) and cake (768) sit outside the 1601–1608 run.
/// </summary>
public enum BonusIconType : int {
    penguin = 265,
    live = 1601,
    Treasure = 1602,
    ananas = 1603,
    berries = 1604,
    chicken = 1605,
    coin = 1606,
    big_ananas = 1607,
    Banana = 1608,
    cake = 768
}
