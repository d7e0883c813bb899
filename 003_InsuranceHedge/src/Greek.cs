/*
 * Holds one sensitivity value, tagged with its kind and an underlying code. mapID builds the key
 * "code_kind" from these two tags. merge adds another Greek's value only when both tags match, and
 * does nothing otherwise.
 */
using DatabaseLayer;
using System;

namespace InsuranceHedge
{
    public class Greek
    {
        public enum Type
        {
            Delta, Gamma, Vega, Rho, Volga, vanna
        }

        public string associated_ID_;
        string underCode_;
        double value_;

        public Greek(Type type, double v)
        {
            type_ = type;
            value_ = v;

            // The code starts as "unknown", so mapID and merge work before UnderCode_ is assigned.
            underCode_ = "unknown";
        }

        public Type type_
        {
            get;set;
        }
        public string UnderCode_
        {
            set
            {
                if (underCode_ != value)
                {
                    underCode_ = value;
                }
            }

            get
            {
                return underCode_;
            }
        }
        public double Value_
        {
            set
            {
                if(value_ != value)
                {
                    value_ = value;
                }
            }

            get
            {
                return value_;
            }
        }

        public void merge(Greek greek)
        {
            // Mismatched kind or code is ignored without error, and a null argument throws
            // NullReferenceException.
            if(type_ == greek.type_ && underCode_ == greek.UnderCode_)
            {
                value_ += greek.Value_;
            }
        }

        public string mapID()
        {
            // The enum is appended by its name; for example code "X1" with Vega gives "X1_Vega".
            string output = underCode_ + "_" + type_;
            return output;
        }
    }
}
