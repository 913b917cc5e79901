/*
 * Checks the day's totals built from sales rows and payments. A helper reads rows through a
 * DataTable reader in the same way as the program. Three facts then check the per-nature revenue
 * and amounts, the effect of the annulationTVA flag, and the grouping of payments by mode and by
 * ticket.
 */
using System;
using System.Data;

using EditionsSpec.FeuilleJournee;
using Xunit;

namespace EditionsSpec.Tests
{
    public class FeuilleJourneeJourneeDataTests
    {
        // Rows go through the query's reader, as AddDebitLine's callers read them.
        static FeuilleJourneeJourneeData JourneeDesLignes(bool annulationTVA, params object[][] Lignes)
        {
            DataTable Table = new DataTable();
            // Here PrixVente, RemiseCaisse and Ecart stand at 5, 6 and 7, unlike the program, and
            // every object[] row below must follow this order.
            foreach (string Colonne in new string[] { "NoMagasin", "NoCaisse", "NoDebit", "NatureVente", "Qte", "PrixVente", "RemiseCaisse", "Ecart", "Critere" })
                Table.Columns.Add(Colonne, typeof(object));
            foreach (object[] Ligne in Lignes)
                Table.Rows.Add(Ligne);

            FeuilleJourneeJourneeData Journee = new FeuilleJourneeJourneeData();
            DataTableReader Reader = Table.CreateDataReader();
            FeuilleJourneeColumnsDescriber ColumnsDescriber = new FeuilleJourneeColumnsDescriber(Reader);
            while (Reader.Read())
            {
                object[] SqlRow = new object[Reader.FieldCount];
                Reader.GetValues(SqlRow);
                Journee.AddDebitLine(ColumnsDescriber, SqlRow, annulationTVA);
            }
            return Journee;
        }

        [Fact]
        public void AddDebitLine_TotaliseLesVentesParNature()
        {
            // Ticket 1's Normale row gives 40 less its 5 discount, so CA_Normal is 35. Ticket 2
            // holds only a return, so DebitsAvecAchat keeps only tickets 1 and 3.
            FeuilleJourneeJourneeData Journee = JourneeDesLignes(false,
                new object[] { 7, 1, 1, (int)FeuilleJourneeTypeLigne.Normale, 2, 40m, 5m, 0m, DBNull.Value },
                new object[] { 7, 1, 1, (int)FeuilleJourneeTypeLigne.Solde, 1, 30m, 0m, 10m, "S" },
                new object[] { 7, 1, 2, (int)FeuilleJourneeTypeLigne.Retour, -1, -20m, 0m, 0m, "R" },
                new object[] { 7, 1, 3, (int)FeuilleJourneeTypeLigne.Promotion, 1, 12m, 0m, 3m, "P" },
                new object[] { 7, 1, 3, (int)FeuilleJourneeTypeLigne.Gratuit, 1, 0m, 0m, 8m, "G" });

            Assert.Equal(new decimal[] { 35m, 30m, -20m, 12m }, new decimal[] { Journee.CA_Normal, Journee.CA_Solde, Journee.CA_Retour, Journee.CA_Promotion });
            // Each row's Ecart is expected in the amount of its own nature: 10 for Solde, 3 for
            // Promotion, 8 for Gratuit.
            Assert.Equal(new decimal[] { 40m, 5m, 10m, 3m, 8m }, new decimal[] { Journee.Amount_RFS, Journee.Amount_Remises, Journee.Amount_Solde, Journee.Amount_Promo, Journee.Amount_Gratuit });
            // Every non-return Qte counts: 2 + 1 + 1 + 1 = 5, the Gratuit row included although it
            // adds to no CA.
            Assert.Equal(5, Journee.NbVendus);
            Assert.Equal(1, Journee.NbRetours);
            Assert.Equal(new object[] { 1, 3 }, Journee.DebitsAvecAchat.Keys);
        }

        [Fact]
        public void AddDebitLine_AnnulationTVA_LaisseLaVenteHorsDuChiffre()
        {
            FeuilleJourneeJourneeData Journee = JourneeDesLignes(true, new object[] { 7, 1, 1, (int)FeuilleJourneeTypeLigne.Normale, 2, 40m, 0m, 0m, DBNull.Value });

            // With the flag set, the Normale sale adds nothing to revenue, count or tickets with a
            // purchase, yet Amount_RFS still takes its 40.
            Assert.Equal(0m, Journee.CA_Normal);
            Assert.Equal(0, Journee.NbVendus);
            Assert.Empty(Journee.DebitsAvecAchat);
            Assert.Equal(40m, Journee.Amount_RFS);
        }

        [Fact]
        public void AddReglement_TotaliseParModeEtParTicket()
        {
            FeuilleJourneeJourneeData Journee = new FeuilleJourneeJourneeData();
            Journee.AddReglement(1, "CB", 30m);
            Journee.AddReglement(2, "CB", 20m);
            Journee.AddReglement(2, "ESP", 5m);
            // A zero amount is expected to leave no entry for its mode, so CHQ is absent.
            Journee.AddReglement(3, "CHQ", 0m);

            // CB comes from tickets 1 and 2: Qty counts both calls and Amount adds 30 + 20.
            Assert.Equal(2, Journee.Reglements["CB"].Qty);
            Assert.Equal(50m, Journee.Reglements["CB"].Amount);
            Assert.Equal(1, Journee.Reglements["ESP"].Qty);
            Assert.False(Journee.Reglements.ContainsKey("CHQ"));
            // Per ticket, Debits keeps each mode apart, so ticket 2's 20 and 5 stay separate.
            Assert.Equal(20m, Journee.Debits[2].Reglements["CB"].Amount);
            Assert.Equal(5m, Journee.Debits[2].Reglements["ESP"].Amount);
        }
    }
}
