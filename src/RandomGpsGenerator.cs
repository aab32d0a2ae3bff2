/// <summary>
/// Produces test positions scattered uniformly over a disc of RadiusKm around a fixed centre.
/// </summary>
public class RandomGpsGenerator
{

    private readonly Random _random = new Random();
    private const double CenterLat = 51.4344; // Breitengrad
    private const double CenterLon = 6.7623; // Längengrad
    private const double RadiusKm = 0.2;    // Umkreis in Kilometern

    /// <summary>
    /// Berechnet einen zufälligen Punkt innerhalb des Umkreises um einen gegebenen Mittelpunkt.
    /// </summary>
    /// <returns>Ein <see cref="GpsPoint"/>-Objekt mit zufällig generierten Koordinaten.</returns>
    public GpsPoint GetRandomPoint()
    {
        // Zufällige Entfernung (gleichverteilt über die Kreisfläche) und Richtung berechnen
        double distance = RadiusKm * Math.Sqrt(_random.NextDouble());
        // Bearing is uniform over 0..2π, measured clockwise from north.
        double randomBearing = _random.NextDouble() * 2 * Math.PI;

        // Koordinaten berechnen
        double centerLatRad = DegreesToRadians(CenterLat);
        double centerLonRad = DegreesToRadians(CenterLon);

        // Spherical destination-point formula; distance/6371 is the angular distance in radians
        // for an Earth radius of 6371 km, e.g. 0.2 km gives about 3.1e-5 rad.
        double newLat = Math.Asin(Math.Sin(centerLatRad) * Math.Cos(distance / 6371.0) +
                                  Math.Cos(centerLatRad) * Math.Sin(distance / 6371.0) * Math.Cos(randomBearing));

        // Longitude is not wrapped to ±180°; with a 0.2 km radius around this centre it cannot
        // leave the range.
        double newLon = centerLonRad + Math.Atan2(Math.Sin(randomBearing) * Math.Sin(distance / 6371.0) * Math.Cos(centerLatRad),
                                                  Math.Cos(distance / 6371.0) - Math.Sin(centerLatRad) * Math.Sin(newLat));

        return new GpsPoint
        {
            Latitude = RadiansToDegrees(newLat),
            Longitude = RadiansToDegrees(newLon)
        };
    }

    // Hilfsmethoden für Bogenmaßumrechnungen
    private static double DegreesToRadians(double degrees) => degrees * Math.PI / 180.0;
    private static double RadiansToDegrees(double radians) => radians * 180.0 / Math.PI;

}
public class GpsPoint
{
    public double Latitude { get; set; }
    public double Longitude { get; set; }

    public override string ToString() => $"{Latitude}, {Longitude}";
}
