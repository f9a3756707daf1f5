/*
 * Data classes whose public fields hold strings, QIDateTime values and an ActionState. Only
 * ActionState contains logic: it turns a numeric state string into an integer and looks up its
 * user-facing text in ThisAddIn.oActionStateList. All the other classes only carry values.
 */
using System.Xml.Serialization;
using Microsoft.Office.Interop.Outlook;
using System;

namespace QIOutlookAddIn
{
    internal class Kontakt
    {
        public string Email;
        public string Nazev;
        public string ObchPartner;
        public string Poznamka;
        public string Role;
        public string Pobocka;
    }


    internal class Subjekt
    {
        public string ID;
        public string Mesto;
        public string Narozeni;
        public string Nazev;
        public string TitulPred;
        public string TitulZa;
    }

    internal class Osoba
    {
        public string ID;
        public string Jmeno;
        public string JmenoSTit;
        public string PSC;
        public string Sidlo;
        public string Ulice;
    }

    /// <summary>
    /// Reference řádku osoby (zam.org)
    /// </summary>
    internal class Org
    {
        public string ID;
        public string Kod;
        public string Nazev;
        public string PSC;
        public string Sidlo;
        public string Ulice;
        public string Pobocka;
        public string PobockaID;
    }

    /// <summary>
    /// Reference aktivity (Akce)
    /// </summary>
    internal class Action
    {
        /// <summary>
        /// The planned and real start and end times each come from QIDateTime, so an empty source
        /// value shows up as DateTime.MinValue.
        /// </summary>
        public QIDateTime DueEnd;
        public QIDateTime DueStart;
        public string ID;
        public string Kod;
        public string Nazev;
        public QIDateTime RealEnd;
        public QIDateTime RealStart;
        public ActionState State;
        public string Subjekt;
    }

    /// <summary>
    /// Stav vyřízení aktivity
    /// </summary>
    internal class ActionState
    {
        public int Inter;
        public string User;

        public ActionState(string sState)
        {
            // A null or empty state becomes -999; any other text that is not a number makes
            // Convert.ToInt32 throw FormatException.
            Inter = sState != null && sState != "" ? Convert.ToInt32(sState) : -999;
            // The lookup key is the integer's text, so a state of "07" is looked up as "7"; a null
            // result becomes an empty string, so User is never null.
            User = ThisAddIn.oActionStateList[Inter.ToString()];
            if (User == null)
                User = "";
        }
    }

    /// <summary>
    /// Reference konkrétního dokumentu. Objekt slouží jako vyjádření odkazu na dokumenty typu Obchodní doklad.
    /// </summary>
    internal class Document
    {
        public string CiziIdentDokl;
        public QIDateTime DatVytvoreni;
        public string EvCisDokl;
        public string ID;
        public string ObchPartner;
        public string TypDokladu;
        public string Vytvoril;
    }
}
