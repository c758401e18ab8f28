// Stand-in for Microsoft.SqlServer.Types' SqlGeography, whose Parse throws
// PlatformNotSupportedException on Linux. It holds only what this project calls: Parse reads the
// well-known text with NetTopologySuite and throws on malformed text.
using System.Data.SqlTypes;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace Microsoft.SqlServer.Types
{
    public class SqlGeography
    {
        private readonly Geometry geometry;

        private SqlGeography(Geometry geometry)
        {
            this.geometry = geometry;
        }

        public static SqlGeography Parse(SqlString s)
        {
            return new SqlGeography(new WKTReader().Read(s.Value));
        }
    }
}
