// Stand-in for CustomReports, the TellaRio custom reports library, which no package registry serves.
// Nothing of it is used: the namespace is declared for the file's using.
namespace CustomReports
{
}
