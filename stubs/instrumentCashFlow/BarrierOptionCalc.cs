// Part of the instrumentCashFlow.exe stand-in: "--qlcalcpara", the barrier option calculator.
using System;
using System.Globalization;
using DatabaseLayer;
using QLNet;

namespace instrumentCashFlow
{
    /// <summary>
    /// Prices the [BARRIEROPTION] of INST_CALC_TXT with the [ANALYTICBARRIERENGINE] of ENGINE_CALC_TXT
    /// (spot X0, risk-free DRIFT, DIVIDEND yield and VOL, all flat) and writes NPV, DELTA and GAMMA
    /// (spot moved by 1%) to RESULTS_CALC_LIST under CALCULATE_TYP FP_MASTER_3000_NORMAL. The
    /// PARTYRATE (participation) scales the option's payoff; the rebate is paid in full.
    /// </summary>
    static class BarrierOptionCalc
    {
        public static void run(string refdate, string instid)
        {
            clsINST_CALC_TXT_TB inst = new clsINST_CALC_TXT_TB();
            inst.REF_DT = refdate;
            inst.INSTRUMENT_ID = instid;
            if (inst.SelectOwn() == 0) throw new Exception("no INST_CALC_TXT : " + refdate + " " + instid);
            clsENGINE_CALC_TXT_TB engine = new clsENGINE_CALC_TXT_TB();
            engine.REF_DT = refdate;
            engine.INSTRUMENT_ID = instid;
            if (engine.SelectOwn() == 0) throw new Exception("no ENGINE_CALC_TXT : " + refdate + " " + instid);

            TextBlock o = TextBlock.first(TextBlock.parse(inst.INST_TXT), "BARRIEROPTION");
            TextBlock e = TextBlock.first(TextBlock.parse(engine.ENGINE_TXT), "ANALYTICBARRIERENGINE");

            Date today = DateTime.ParseExact(refdate, "yyyyMMdd", CultureInfo.InvariantCulture);
            Settings.setEvaluationDate(today);

            string type = o.text("TYPE").ToUpperInvariant().Replace("_", "");
            Barrier.Type barrierType = type.Contains("UPOUT") ? Barrier.Type.UpOut
                                     : type.Contains("UPIN") ? Barrier.Type.UpIn
                                     : type.Contains("DOWNOUT") ? Barrier.Type.DownOut
                                     : Barrier.Type.DownIn;
            Option.Type optionType = type.EndsWith("PUT") ? Option.Type.Put : Option.Type.Call;

            PlainVanillaPayoff payoff = new PlainVanillaPayoff(optionType, o.number("STRIKE"));
            EuropeanExercise exercise = new EuropeanExercise(new Date(o.date("EXERCISEDATE")));
            BarrierOption option = new BarrierOption(barrierType, o.number("BARRIER"), o.number("REBATE"), payoff, exercise);
            BarrierOption payoffOnly = new BarrierOption(barrierType, o.number("BARRIER"), 0.0, payoff, exercise);
            double partyRate = o.number("PARTYRATE");

            DayCounter dc = new Actual365Fixed();
            double x0 = e.number("X0");
            SimpleQuote spot = new SimpleQuote(x0);
            BlackScholesMertonProcess process = new BlackScholesMertonProcess(new Handle<Quote>(spot),
                new Handle<YieldTermStructure>(new FlatForward(today, e.number("DIVIDEND"), dc)),
                new Handle<YieldTermStructure>(new FlatForward(today, e.number("DRIFT"), dc)),
                new Handle<BlackVolTermStructure>(new BlackConstantVol(today, new NullCalendar(), e.number("VOL"), dc)));
            option.setPricingEngine(new AnalyticBarrierEngine(process));
            payoffOnly.setPricingEngine(new AnalyticBarrierEngine(process));
            Func<double> price = () => option.NPV() - (1 - partyRate) * payoffOnly.NPV();

            double npv = price();
            double h = x0 * 0.01;
            spot.setValue(x0 + h);
            double up = price();
            spot.setValue(x0 - h);
            double down = price();

            int calcTyp = (int)clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type.FP_MASTER_3000_NORMAL;
            clsRESULTS_CALC_LIST_TB old = new clsRESULTS_CALC_LIST_TB();
            old.INSTRUMENT_ID = instid;
            old.REF_DT = refdate;
            old.CALCULATE_TYP = calcTyp;
            old.Delete();
            write(instid, refdate, calcTyp, "NPV", npv);
            write(instid, refdate, calcTyp, "DELTA", (up - down) / (2 * h));
            write(instid, refdate, calcTyp, "GAMMA", (up - 2 * npv + down) / (h * h));
        }

        static void write(string instid, string refdate, int calcTyp, string name, double value)
        {
            clsRESULTS_CALC_LIST_TB r = new clsRESULTS_CALC_LIST_TB();
            r.INSTRUMENT_ID = instid;
            r.REF_DT = refdate;
            r.RESULT_NM = name;
            r.RESULT_VALUE = value;
            r.CALCULATE_TYP = calcTyp;
            r.Insert();
        }
    }
}
