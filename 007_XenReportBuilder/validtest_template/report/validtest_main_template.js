// validation test report script : @Model.Argments_.resultInfo.ResultName

// Tabs: a link with data-toggle="tab" shows the pane its href names and hides the others.
function show_tab(link) {
    var tabs = document.querySelectorAll('a[data-toggle="tab"]');
    for (var i = 0; i !== tabs.length; i++) {
        var pane = document.getElementById(tabs[i].getAttribute("href").substring(1));
        var on = (tabs[i] === link);
        tabs[i].parentNode.className = on ? "active" : "";
        if (pane) pane.className = on ? "tab-pane active" : "tab-pane";
    }
}
document.addEventListener("click", function (e) {
    if (e.target.getAttribute && e.target.getAttribute("data-toggle") === "tab") {
        e.preventDefault();
        show_tab(e.target);
    }
});

// Line chart of the series over t_grid; a series that was not written (undefined) is skipped.
function draw_model_chart(canvas_id, series) {
    var canvas = document.getElementById(canvas_id);
    if (!canvas || typeof t_grid === "undefined") return;
    var ctx = canvas.getContext("2d");
    var w = canvas.width, h = canvas.height, pad = 40;
    var lo = Infinity, hi = -Infinity, t_max = t_grid[t_grid.length - 1] || 1;
    series.forEach(function (s) {
        if (!s.data) return;
        s.data.forEach(function (v) { lo = Math.min(lo, v); hi = Math.max(hi, v); });
    });
    if (lo === Infinity) { ctx.fillText("no data", pad, pad); return; }
    if (hi === lo) { hi = lo + 1; }
    ctx.strokeStyle = "#999";
    ctx.strokeRect(pad, pad / 2, w - 2 * pad, h - 1.5 * pad);
    ctx.fillStyle = "#000";
    ctx.fillText(hi.toPrecision(4), 2, pad / 2 + 10);
    ctx.fillText(lo.toPrecision(4), 2, h - pad);
    ctx.fillText("t = " + t_max, w - 2 * pad, h - pad / 4);
    series.forEach(function (s, k) {
        if (!s.data) return;
        ctx.strokeStyle = s.color;
        ctx.beginPath();
        s.data.forEach(function (v, i) {
            var x = pad + (w - 2 * pad) * (t_grid[i] / t_max);
            var y = pad / 2 + (h - 1.5 * pad) * (hi - v) / (hi - lo);
            if (i === 0) ctx.moveTo(x, y); else ctx.lineTo(x, y);
        });
        ctx.stroke();
        ctx.fillStyle = s.color;
        ctx.fillText(s.name, pad + 10 + 120 * k, h - pad / 4);
    });
}
