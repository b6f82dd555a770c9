/// <summary>
/// Which kind of mercenary a catalogue entry hires, by the enemy item it counters.
/// </summary>
public enum MercenaryType
{
    Normal,
    AntiMine,
    AntiTriangle,
    AntiCanon,
    AntiGeyserAndDalle,
    AntiTank,
    AntiFlyer,
    SniperTarget,
    AntiTurret,
    AntiTurtle,
    AntiVannon
}
