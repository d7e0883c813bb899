/*
 * Base for a leg that holds an observable list of cash flows, serialized as "coupons", and reports
 * when that list is replaced through INotifyPropertyChanged. GetLeg picks the concrete leg from
 * the JSON's leg_type and lets Json.NET fill it, while copy_cashflows lets a subclass refresh its
 * list in place.
 */
using System.Runtime.Serialization.Json;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QLNet;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace InstrumentMx
{
    /// <summary>
    /// キャッシュフローのリストを持つ抽象クラス.
    /// </summary>
    public abstract class Leg : INotifyPropertyChanged
    {
        // プロパティから更新したことを通知する
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 値が変更されたことを通知する.
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            // 変更通知
            if (null != this.PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 適切なレグのインスタンスを取得する.
        /// </summary>
        /// <param name="json">入力JSONデータ</param>
        /// <returns></returns>
        public static Leg GetLeg(JObject json)
        {
            string type_str = (string)json["leg_type"];
            if (type_str == "VanillaFloating")
            {
                VanillaFloatingLeg rst = json.ToObject<VanillaFloatingLeg>();
                return rst;
            }
            if (type_str == "Fixed")
            {
                FixedLeg rst = json.ToObject<FixedLeg>();
                return rst;
            }
            // Any other leg_type, including a missing key read as null, yields a default FixedLeg
            // instead of an error, since the comparisons above are exact and case-sensitive.
            return new FixedLeg();
        }

        /// <summary>
        /// Refills this leg's list in place, so a view showing the list sees the new coupons.
        /// </summary>
        protected void copy_cashflows(Leg source)
        {
            // Both lists must be non-null, and the same CashFlow objects are added, so the two
            // legs end up sharing them.
            this.CashFlowList_.Clear();
            foreach (var cf in source.CashFlowList_)
            {
                this.CashFlowList_.Add(cf);
            }
        }

        private ObservableCollection<CashFlow> cashFlowList_;
        /// <summary>
        /// キャッシュフローのリスト.
        /// </summary>
        [JsonProperty(PropertyName = "coupons")]
        public ObservableCollection<CashFlow> CashFlowList_
        {
            get { return this.cashFlowList_; }
            set
            {
                // Only a new list reference raises CashFlowList_, while adding or removing items
                // is reported by the collection itself.
                if (value != this.cashFlowList_)
                {
                    this.cashFlowList_ = value;
                    this.RaisePropertyChanged("CashFlowList_");
                }
            }
        }
    }
}
