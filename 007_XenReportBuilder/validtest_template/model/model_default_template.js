// @Model.Name
draw_model_chart("@(Model.AnalyticAverName)_chart", [
    { name: "analytic", color: "#d62728", data: window["@Model.AnalyticDataVName"] },
    { name: "average", color: "#1f77b4", data: window["@Model.AverDataVName"] }
]);
draw_model_chart("@(Model.RandomZName)_chart", [
    { name: "random z", color: "#2ca02c", data: window["@Model.RandomDataVName"] }
]);
