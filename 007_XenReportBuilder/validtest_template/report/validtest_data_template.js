// validation test data : @Model.Argments_.resultInfo.SetName / @Model.Argments_.resultInfo.ScenName / @Model.Argments_.resultInfo.ResultName
