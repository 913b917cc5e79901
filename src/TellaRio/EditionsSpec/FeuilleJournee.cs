/*
 * Names the kinds a sales row can have, holds payments per ticket, and finds where the query's
 * columns stand; callers compute those positions once from the reader, then hand them with each
 * row to AddDebitLine.
 */
using System.Collections.Generic;
using System.Data;

using VReport.EditionEngine;

namespace EditionsSpec.FeuilleJournee
{
    // The value of the day's sales query's NatureVente column.
    enum FeuilleJourneeTypeLigne
    {
        /// <summary>
        /// Members take 0 to 6 in this order and rows carry them as ints, so inserting or
        /// reordering a member shifts the meaning of every later value.
        /// </summary>
        Normale,
        Solde,
        Retour,
        Defectueux,
        Promotion,
        Remise,
        Gratuit
    }

    class FeuilleJourneeDebitData
    {
        public Dictionary<object, FeuilleJourneeJourneeData.Reglement> Reglements = new Dictionary<object, FeuilleJourneeJourneeData.Reglement>();
    }

    // Where each column of the day's sales query stands in its rows.
    class FeuilleJourneeColumnsDescriber
    {
        public ColumnDescriber NatureVente = new ColumnDescriber("NatureVente");
        public ColumnDescriber Qte = new ColumnDescriber("Qte");
        public ColumnDescriber Ecart = new ColumnDescriber("Ecart");
        public ColumnDescriber RemiseCaisse = new ColumnDescriber("RemiseCaisse");
        public ColumnDescriber PrixVente = new ColumnDescriber("PrixVente");
        public ColumnDescriber Critere = new ColumnDescriber("Critere");

        public FeuilleJourneeColumnsDescriber(IDataRecord Record)
        {
            // GetOrdinal looks each column up by name, so the program's and the tests' different
            // column orders both work; NoMagasin, NoCaisse and NoDebit get no position.
            foreach (ColumnDescriber Colonne in new ColumnDescriber[] { NatureVente, Qte, Ecart, RemiseCaisse, PrixVente, Critere })
                Colonne.DataIndex = Record.GetOrdinal(Colonne.Name);
        }
    }
}
