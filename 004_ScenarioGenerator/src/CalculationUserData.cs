namespace ScenarioGenerator
{
    // calculation 의 thread 를 안정성을 위해 인터페이스에 구현되지 않은 데이터는 할당 하지 않는다.
    // 즉 데이터로서의 역할만 수행한다.
    public class CalculationUserData
    {
        /// <summary>
        /// Plain data holding only a name and an instrument type.
        /// </summary>
        public string Name_ { get; set; }

        public InstrumentMx.InstrumentTypeEum InstType_ { get; set; }
    }
}
