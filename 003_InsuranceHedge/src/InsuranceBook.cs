/*
 * Extends IBook with a day's policy positions and a pricer. loadPolicy fills DayPolicyPositions_
 * from INSR_PolicyDataManager for a date, and evaluate(refDate) passes them to
 * Insurance_policyPricer.evaluate. Several methods return fixed results, such as close returning
 * false and open returning true.
 */
using System;
using System.Linq;
using DatabaseLayer;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace InsuranceHedge
{
    public class InsuranceBook : IBook
    {
        public DateTime referenceDate_;


        public DayPolicyPositions DayPolicyPositions_
        {
            get;
            set;
        }

        public Insurance_policyPricer Pricer_
        {
            get;
            set;
        }

        public InsuranceBook(string bookCode)
            : base(bookCode)
        {
            // Each book owns its own pricer instance from construction.
            Pricer_ = new Insurance_policyPricer();
        }

        public static InsuranceBook CreateBook(string bookCode, string bookName)
        {
            // Unlike IBook.CreateBook, this loads neither the book row nor its children, so DAO_
            // stays null and BookName_ would throw.
            InsuranceBook pfolio = new InsuranceBook(bookCode);

            return pfolio;
        }

        public void load()
        {
        }

        public void commitBook()
        {


        }


        public bool close()
        {
            return false;
        }




        public void evaluate()
        {
        }

        /// <summary>
        /// DayPolicyPositions_ must already be set, which means calling loadPolicy first;
        /// otherwise this throws a NullReferenceException.
        /// </summary>
        public void evaluate(DateTime refDate)
        {

            Pricer_.evaluate(DayPolicyPositions_, refDate);

        }

        public bool open(DateTime startDate)
        {

            return true;
        }

        public ProfitLoss getProfitLoss_hist(DateTime startDate, DateTime endDate)
        {
            ProfitLoss pl = new ProfitLoss();

            return pl;
        }

        public string bookCreateQuery()
        {
            string outStr = "";

            return outStr;
        }

        public string positionLoadQuery()
        {
            string outStr = "select positionID from position where bookCode = this.bookCode_";

            return outStr;
        }




        public void loadPolicy(DateTime refDate)
        {

            INSR_PolicyDataManager insr_policyDataMgr = new INSR_PolicyDataManager();
            insr_policyDataMgr.PolicyTableSelectCondition_ = new PolicyTableSelectCondition();
            insr_policyDataMgr.selectPolicyData();

            // A new DayPolicyPositions replaces any earlier one, so repeated calls do not
            // accumulate positions.
            DayPolicyPositions_ = new DayPolicyPositions();
            DayPolicyPositions_.ReferenceDate_ = refDate;
            DayPolicyPositions_.PolicyPositionList_ = insr_policyDataMgr.PolicyPositionList_;
        }
    }
}
