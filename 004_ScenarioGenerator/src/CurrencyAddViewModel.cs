/*
 * Supplies the currencies the add dialog may offer. initialize builds a fixed set of four (KRW,
 * USD, JPY, EUR) and keeps only those whose names are not already in use. DefinedCurrencyList_
 * starts empty and is replaced by initialize rather than modified in place. A view that took the
 * list earlier keeps the old one, so initialize should run before setViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ScenarioGenerator
{
    public class CurrencyAddViewModel
    {
        public class DefinedCurrency
        {
            public System.Windows.Media.Imaging.BitmapImage Image_ { get; set; }
            public String CurrencyName_ { get; set; }
            public String Description_ { get; set; }
            public double Spot_ { get; set; }

            public void load_currency_value()
            {
                // Spot_ is 0 until this sets the fixed value 1.0.
                this.Spot_ = 1.0;
            }
        }

        public List<DefinedCurrency> DefinedCurrencyList_ { get; set; }

        public CurrencyAddViewModel()
        {
            this.DefinedCurrencyList_ = new List<DefinedCurrency>();
        }

        public void initialize(List<String> existCurrencies)
        {
            var allc = new List<DefinedCurrency>();
            var krw = new DefinedCurrency()
            {
                CurrencyName_ = "KRW",
                Description_ = "Korean Won"
            };
            allc.Add(krw);
            var usd = new DefinedCurrency()
            {
                CurrencyName_ = "USD",
                Description_ = "US Dollar"
            };
            allc.Add(usd);
            var jpy = new DefinedCurrency()
            {
                CurrencyName_ = "JPY",
                Description_ = "Japan Yen"
            };
            allc.Add(jpy);
            var eur = new DefinedCurrency()
            {
                CurrencyName_ = "EUR",
                Description_ = "Europe EURO"
            };
            allc.Add(eur);
            // Contains matches names exactly and is case-sensitive. For example, existCurrencies
            // of ["KRW", "USD"] leaves JPY and EUR, in that order. A null existCurrencies throws.
            DefinedCurrencyList_ = allc.Where(c => existCurrencies.Contains(c.CurrencyName_) == false).ToList();
        }
    }
}
