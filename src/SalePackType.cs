/// <summary>
/// The daily sale packs; numbered from 1, so a day with no record (0) matches none.
/// </summary>
public enum SalePackType
{
    OfferPack = 1,
    X2InappCrystal,
    DroneTicket,
    LegendaryPack,
    MillionairePack,
    FlowShip,
    LaserShip,
    ArrangeShip,
    ThroughShip,
    PirateKing,
    Terminator
}
