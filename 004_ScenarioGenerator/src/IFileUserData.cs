using System.Windows.Controls;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace ScenarioGenerator
{
    /// <summary>
    /// Base for data read from a file under DataDir_ and shown through view().
    /// </summary>
    public abstract class IFileUserData:IView
    {
        public DirectoryInfo DataDir_;

        public FileInfo ThisFile_ { get; set; }
        public string Name_ { get; set; } // 데이터의 이름(보통 파일의 name과 같다)

        public ProcessModel.ModelType ModelType_ { get; set; } // 계산모델의 종류

        protected JObject JsonData_ { get; set; } // json의 data항목을 읽으면 JsonData_에 저장됨


        public abstract void load_parameter_from_file(FileInfo file);

        public abstract Control view();
    }
}
