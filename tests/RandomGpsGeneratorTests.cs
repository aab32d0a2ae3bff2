using Xunit;

public class RandomGpsGeneratorTests
{
    // Every point lies within 0.2 km of the centre, and the points are spread, not one point.
    [Fact]
    public void PointsLieWithinTheRadiusAndAreSpread()
    {
        var generator = new RandomGpsGenerator();
        var points = Enumerable.Range(0, 200).Select(_ => generator.GetRandomPoint()).ToList();

        foreach (GpsPoint point in points)
        {
            Assert.InRange(DistanceKm(51.4344, 6.7623, point.Latitude, point.Longitude), 0.0, 0.2 + 1e-9);
        }
        Assert.True(points.Select(p => p.ToString()).Distinct().Count() > 1);
    }

    // Haversine distance on a sphere of 6371 km.
    private static double DistanceKm(double lat1, double lon1, double lat2, double lon2)
    {
        double rad = Math.PI / 180;
        double a = Math.Pow(Math.Sin((lat2 - lat1) * rad / 2), 2) +
                   Math.Cos(lat1 * rad) * Math.Cos(lat2 * rad) * Math.Pow(Math.Sin((lon2 - lon1) * rad / 2), 2);
        return 2 * 6371 * Math.Asin(Math.Sqrt(a));
    }
}
