/*
 * Accumulates one day's till totals: revenue and discrepancy amounts by line nature, counts of
 * items sold, returned and defective, and payment totals kept both overall and per debit.
 * AddDebitLine reads one SQL row through a column describer, treating empty cells as defaults, and
 * adds the price minus the till discount to the bucket for the row's nature. AddReglement adds a
 * nonzero payment to a global per-key total and to the same key inside the debit's own entry. Both
 * methods change the shared fields and dictionaries, so an instance is filled by repeated calls
 * and read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Resources;

using VReport;
using VReport.EditionEngine;

using InfosReaders;
using CustomReports;
using VReport.Configuration;

namespace EditionsSpec.FeuilleJournee
{
    class FeuilleJourneeJourneeData
    {
        public string Libelle = "";
        /// <summary>
        /// Defaults to the moment the instance is constructed.
        /// </summary>
        public DateTime Date = DateTime.Now;
        public InfosMagasin Magasin;
        public int NoCaisse;
        public decimal CA_Normal;
        public decimal CA_Solde;
        public decimal CA_Retour;
        public decimal CA_Defectueux;
        public decimal CA_Promotion;
        public decimal CA_Remise;
        public int NbRetours;
        public int NbDefectueux;
        public int NbVendus;
        public decimal FondCaisseInitial;

        public decimal RemiseEnBanqueEspece;
        public decimal Amount_RFS;
        public decimal Amount_Solde;
        public decimal Amount_Promo;
        public decimal Amount_Remises;
        public decimal Amount_Gratuit;
        /// <summary>
        /// Keys are the raw objects read from rows, so two debits match only when those objects
        /// compare equal.
        /// </summary>
        public Dictionary<object, FeuilleJourneeDebitData> Debits = new Dictionary<object, FeuilleJourneeDebitData>();
        public Dictionary<object, FeuilleJourneeJourneeData.Reglement> Reglements = new Dictionary<object, FeuilleJourneeJourneeData.Reglement>();
        /// <summary>
        /// Used as a set of debits that sold at least one item; the stored value is always true.
        /// </summary>
        public Dictionary<object, bool> DebitsAvecAchat = new Dictionary<object, bool>();
        public Dictionary<object, bool> ClientsAvecAchat = new Dictionary<object, bool>();

        /// <summary>
        /// Count and sum of the payments recorded under one payment key.
        /// </summary>
        public class Reglement
        {
            public int Qty;
            public decimal Amount;
        }
        public void AddReglement(object NoDebit, object NoReglement, decimal Amount)
        {
            // Zero amounts are skipped, so they neither raise Qty nor create empty entries.
            if (Amount == 0) return;

            if (!Reglements.ContainsKey(NoReglement))
                Reglements.Add(NoReglement, new Reglement());
            // Two calls on one key with 10 and 5 leave Qty 2 and Amount 15.
            Reglement R = Reglements[NoReglement];
            R.Qty++;
            R.Amount += Amount;

            // The same amount is counted again under the debit, so each global key total equals
            // the sum of that key across all debits.
            if (!Debits.ContainsKey(NoDebit))
                Debits.Add(NoDebit, new FeuilleJourneeDebitData());
            if (!Debits[NoDebit].Reglements.ContainsKey(NoReglement))
                Debits[NoDebit].Reglements.Add(NoReglement, new Reglement());
            R = Debits[NoDebit].Reglements[NoReglement];
            R.Qty++;
            R.Amount += Amount;
        }
        public void AddDebitLine(FeuilleJourneeColumnsDescriber ColumnsDescriber, object[] SqlRow, bool annulationTVA)
        {
            decimal Prix = 0;
            decimal Ecart = 0;
            decimal RemiseCaisse = 0;
            int Qté = 0;
            FeuilleJourneeTypeLigne Nature = FeuilleJourneeTypeLigne.Normale;

            // A null or DBNull cell keeps the default, so an empty row counts as a Normale line
            // with zero quantity and amounts.
            if (!(SqlRow[ColumnsDescriber.NatureVente.DataIndex] is DBNull) && SqlRow[ColumnsDescriber.NatureVente.DataIndex] != null)
                Nature = (FeuilleJourneeTypeLigne)Convert.ToInt32(SqlRow[ColumnsDescriber.NatureVente.DataIndex]);

            if (!(SqlRow[ColumnsDescriber.Qte.DataIndex] is DBNull) && SqlRow[ColumnsDescriber.Qte.DataIndex] != null)
                Qté = Convert.ToInt32(SqlRow[ColumnsDescriber.Qte.DataIndex]);

            if (!(SqlRow[ColumnsDescriber.Ecart.DataIndex] is DBNull) && SqlRow[ColumnsDescriber.Ecart.DataIndex] != null)
                Ecart = Convert.ToDecimal(SqlRow[ColumnsDescriber.Ecart.DataIndex]);

            if (!(SqlRow[ColumnsDescriber.RemiseCaisse.DataIndex] is DBNull) && SqlRow[ColumnsDescriber.RemiseCaisse.DataIndex] != null)
                RemiseCaisse = Convert.ToDecimal(SqlRow[ColumnsDescriber.RemiseCaisse.DataIndex]);

            if (!(SqlRow[ColumnsDescriber.PrixVente.DataIndex] is DBNull) && SqlRow[ColumnsDescriber.PrixVente.DataIndex] != null)
                Prix = Convert.ToDecimal(SqlRow[ColumnsDescriber.PrixVente.DataIndex]);

            // Adds the full price, not net of discount, whenever Critere is empty, whatever the
            // nature or annulationTVA.
            if (SqlRow[ColumnsDescriber.Critere.DataIndex] == null || SqlRow[ColumnsDescriber.Critere.DataIndex] is DBNull)
                Amount_RFS += Prix;
            // The till discount is summed for every row; a Remise-nature row also adds its Ecart
            // below.
            if (RemiseCaisse != 0)
                Amount_Remises += RemiseCaisse;

            object NoDebit = null;
            // The debit number comes from fixed column 2, not through the describer, and stays
            // null when that cell is empty.
            if ((!(SqlRow[2] is DBNull)) && SqlRow[2] != null)
                NoDebit = SqlRow[2];

            int ElementQty = 0;
            // With annulationTVA set, no nature bucket or count changes and ElementQty stays 0, so
            // only Amount_RFS and Amount_Remises move.
            if (!annulationTVA)
            {

                switch (Nature)
                {
                    case FeuilleJourneeTypeLigne.Normale:
                        CA_Normal += Prix - RemiseCaisse;
                        ElementQty += Qté;
                        break;
                    case FeuilleJourneeTypeLigne.Solde:
                        CA_Solde += Prix - RemiseCaisse;
                        Amount_Solde += Ecart;
                        ElementQty += Qté;
                        break;
                    // Qté is subtracted, so a row with Qté -2 raises NbRetours by 2; returns leave
                    // ElementQty at 0 and never count as sold.
                    case FeuilleJourneeTypeLigne.Retour:
                        CA_Retour += Prix - RemiseCaisse;
                        NbRetours -= Qté;
                        break;
                    // A defective line is counted both as defective and as a return.
                    case FeuilleJourneeTypeLigne.Defectueux:
                        CA_Defectueux += Prix - RemiseCaisse;
                        NbDefectueux -= Qté;
                        NbRetours -= Qté;
                        break;
                    case FeuilleJourneeTypeLigne.Promotion:
                        CA_Promotion += Prix - RemiseCaisse;
                        Amount_Promo += Ecart;
                        ElementQty += Qté;
                        break;
                    case FeuilleJourneeTypeLigne.Remise:
                        CA_Remise += Prix - RemiseCaisse;
                        Amount_Remises += Ecart;
                        ElementQty += Qté;
                        break;
                    // Free items add no revenue, only their Ecart.
                    case FeuilleJourneeTypeLigne.Gratuit:
                        Amount_Gratuit += Ecart;
                        ElementQty += Qté;
                        break;
                }
            }

            // A Normale row with Qté 3 adds 3 to NbVendus and marks its debit once, however many
            // of its rows follow.
            if (ElementQty != 0)
            {
                NbVendus += ElementQty;
                if (!DebitsAvecAchat.ContainsKey(NoDebit))
                    DebitsAvecAchat.Add(NoDebit, true);
            }
        }
    }
}
