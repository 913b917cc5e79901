// Stand-in for InfosReaders, the TellaRio readers of shop and till information, which no package registry serves.
// InfosMagasin is only the type of the field Magasin: nothing of it is used.
namespace InfosReaders
{
    public class InfosMagasin
    {
    }
}
