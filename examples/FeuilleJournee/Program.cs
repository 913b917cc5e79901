/*
 * Builds an in-memory table shaped like the day's sales query for till 1 of shop 12 and passes
 * each row, read through a reader, to a FeuilleJourneeJourneeData. It then records the payments
 * per ticket and prints the revenue per nature, the item counts and the totals for each payment
 * mode. The column describer is built from the reader before the first row, and AddDebitLine is
 * given it with every row.
 */
using System;
using System.Collections.Generic;
using System.Data;

using EditionsSpec.FeuilleJournee;

namespace FeuilleJournee
{
    // A caller's use of the day sheet: one till's sales rows and payments, added up and printed.
    class Program
    {
        static void Main()
        {
            DataTable Ventes = new DataTable();
            // Columns are found by name, so this order can differ from the tests'. Typed object,
            // each cell keeps its boxed int or decimal.
            foreach (string Colonne in new string[] { "NoMagasin", "NoCaisse", "NoDebit", "NatureVente", "Qte", "Ecart", "RemiseCaisse", "PrixVente", "Critere" })
                Ventes.Columns.Add(Colonne, typeof(object));
            // Ticket 1001's rows come to 59.80, less the 4 till discount, plus 35, which is the
            // 90.80 paid by card for it below.
            Ventes.Rows.Add(12, 1, 1001, (int)FeuilleJourneeTypeLigne.Normale, 2, 0m, 4m, 59.80m, DBNull.Value);
            Ventes.Rows.Add(12, 1, 1001, (int)FeuilleJourneeTypeLigne.Solde, 1, 15m, 0m, 35m, "SOLDES");
            Ventes.Rows.Add(12, 1, 1002, (int)FeuilleJourneeTypeLigne.Retour, -1, 0m, 0m, -29.90m, DBNull.Value);
            Ventes.Rows.Add(12, 1, 1003, (int)FeuilleJourneeTypeLigne.Promotion, 3, 6m, 0m, 24m, "PROMO");

            FeuilleJourneeJourneeData Journee = new FeuilleJourneeJourneeData();
            DataTableReader Reader = Ventes.CreateDataReader();
            FeuilleJourneeColumnsDescriber ColumnsDescriber = new FeuilleJourneeColumnsDescriber(Reader);
            while (Reader.Read())
            {
                object[] SqlRow = new object[Reader.FieldCount];
                Reader.GetValues(SqlRow);
                Journee.AddDebitLine(ColumnsDescriber, SqlRow, false);
            }
            Journee.AddReglement(1001, "Carte", 90.80m);
            Journee.AddReglement(1002, "Espèces", -29.90m);
            Journee.AddReglement(1003, "Carte", 20m);
            // Ticket 1003's 24 is split over two modes, so each mode gets its own entry.
            Journee.AddReglement(1003, "Espèces", 4m);

            Console.WriteLine("CA normal " + Journee.CA_Normal + ", soldé " + Journee.CA_Solde + ", retours " + Journee.CA_Retour + ", promotions " + Journee.CA_Promotion);
            Console.WriteLine("Articles vendus " + Journee.NbVendus + ", retournés " + Journee.NbRetours + ", tickets avec achat " + Journee.DebitsAvecAchat.Count);
            foreach (KeyValuePair<object, FeuilleJourneeJourneeData.Reglement> Reglement in Journee.Reglements)
                Console.WriteLine(Reglement.Key + " : " + Reglement.Value.Qty + " règlement(s), " + Reglement.Value.Amount);
        }
    }
}
