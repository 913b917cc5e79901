// Stand-in for VReport, the TellaRio report engine, which no package registry serves.
// It holds only what EditionsSpec uses: a column of a query, known by its name and placed by its index.
namespace VReport.EditionEngine
{
    public class ColumnDescriber
    {
        public string Name;
        public int DataIndex;

        public ColumnDescriber(string Name)
        {
            this.Name = Name;
        }
    }
}

// Nothing of VReport.Configuration is used: the namespace is declared for the file's using.
namespace VReport.Configuration
{
}
