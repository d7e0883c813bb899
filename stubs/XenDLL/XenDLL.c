/*
 * Stand-in for the native XenDLL.dll (the engine's calculation library, not in the repository):
 * the three calls that 006's TimeGrid, TsCurve and Analytic make, each taking a JSON request and
 * writing a JSON reply into the caller's buffer. Built with gcc and libcjson.
 *   _timegrid_build      {"input_parameter":{referenceDate,maxYear,nPerYear,frequency,...}}
 *                        -> {"no":[],"t":[],"date":[],"dt":[]}
 *   _curve_interpolation {"parameter":{interpolateID,x_values,y_values,extrapolate_max_x,
 *                        extrapolateID,x_grid_num,x_grid}} -> {"x_values":[],"y_values":[]}
 *   _model_analytic      {"name":"hw1f_analytic","max_year","grid_num","data":{fitting_curve,
 *                        alpha_curve,sigma_curve}} -> {"x_values":[],"y_values":[]}
 * A request that cannot be served gets {"error":"..."} and the return value -1.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <cjson/cJSON.h>

/* Buffer capacities of the callers' StringBuilders (006). */
#define SMALL_REPLY 100000
#define LARGE_REPLY 10000000

static int reply(cJSON *root, char *out, size_t cap)
{
    char *text = cJSON_PrintUnformatted(root);
    int ret = 0;
    cJSON_Delete(root);
    if (text == NULL || strlen(text) + 1 > cap) {
        snprintf(out, cap, "{\"error\":\"reply too long\"}");
        ret = -1;
    } else {
        strcpy(out, text);
    }
    free(text);
    return ret;
}

static int error_reply(const char *message, char *out, size_t cap)
{
    cJSON *root = cJSON_CreateObject();
    cJSON_AddStringToObject(root, "error", message);
    reply(root, out, cap);
    return -1;
}

static double number_of(const cJSON *item, double fallback)
{
    if (cJSON_IsNumber(item))
        return item->valuedouble;
    if (cJSON_IsString(item) && item->valuestring[0] != '\0')
        return atof(item->valuestring);
    return fallback;
}

/* ---------------------------------------------------------------- dates */

static long days_from_civil(int y, int m, int d)
{
    y -= m <= 2;
    long era = (y >= 0 ? y : y - 399) / 400;
    long yoe = y - era * 400;
    long doy = (153 * (m + (m > 2 ? -3 : 9)) + 2) / 5 + d - 1;
    long doe = yoe * 365 + yoe / 4 - yoe / 100 + doy;
    return era * 146097 + doe - 719468;
}

static void civil_from_days(long z, int *y, int *m, int *d)
{
    z += 719468;
    long era = (z >= 0 ? z : z - 146096) / 146097;
    long doe = z - era * 146097;
    long yoe = (doe - doe / 1460 + doe / 36524 - doe / 146096) / 365;
    long doy = doe - (365 * yoe + yoe / 4 - yoe / 100);
    long mp = (5 * doy + 2) / 153;
    *d = (int)(doy - (153 * mp + 2) / 5 + 1);
    *m = (int)(mp < 10 ? mp + 3 : mp - 9);
    *y = (int)(yoe + era * 400 + (*m <= 2));
}

static int days_in_month(int y, int m)
{
    static const int dim[] = {31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31};
    if (m == 2 && ((y % 4 == 0 && y % 100 != 0) || y % 400 == 0))
        return 29;
    return dim[m - 1];
}

/* The date months later, the day kept but clamped to the month's end. */
static long add_months(long serial, int months)
{
    int y, m, d;
    civil_from_days(serial, &y, &m, &d);
    int index = y * 12 + (m - 1) + months;
    y = index / 12;
    m = index % 12 + 1;
    if (d > days_in_month(y, m))
        d = days_in_month(y, m);
    return days_from_civil(y, m, d);
}

/* ------------------------------------------------------------ time grid */

typedef struct { long *dates; int count; int cap; } DateList;

static void push_date(DateList *list, long date)
{
    if (list->count == list->cap) {
        list->cap = list->cap ? list->cap * 2 : 64;
        list->dates = realloc(list->dates, sizeof(long) * list->cap);
    }
    list->dates[list->count++] = date;
}

/* Months per period for Month/Quarter/SemiAnnual/Annual in a frequency name, else 0. */
static int period_months(const char *name)
{
    if (strcasestr(name, "SemiAnnual")) return 6;
    if (strcasestr(name, "Annual")) return 12;
    if (strcasestr(name, "Quarter")) return 3;
    if (strcasestr(name, "Month")) return 1;
    return 0;
}

int _timegrid_build(const char *json, char *out)
{
    cJSON *request = cJSON_Parse(json);
    const cJSON *param = cJSON_GetObjectItemCaseSensitive(request, "input_parameter");
    const cJSON *ref_item = cJSON_GetObjectItemCaseSensitive(param, "referenceDate");
    const cJSON *freq_item = cJSON_GetObjectItemCaseSensitive(param, "frequency");
    int y, m, d;
    if (!cJSON_IsString(ref_item) || sscanf(ref_item->valuestring, "%d-%d-%d", &y, &m, &d) != 3) {
        cJSON_Delete(request);
        return error_reply("input_parameter.referenceDate (yyyy-MM-dd) is missing", out, LARGE_REPLY);
    }
    int max_year = (int)number_of(cJSON_GetObjectItemCaseSensitive(param, "maxYear"), 0);
    int n_per_year = (int)number_of(cJSON_GetObjectItemCaseSensitive(param, "nPerYear"), 0);
    char frequency[64] = "Custom";
    if (cJSON_IsString(freq_item))
        snprintf(frequency, sizeof(frequency), "%s", freq_item->valuestring);
    cJSON_Delete(request);

    long ref = days_from_civil(y, m, d);
    long end = add_months(ref, 12 * max_year);
    int custom = strcasecmp(frequency, "Custom") == 0;
    if (max_year <= 0 || (custom && n_per_year <= 0))
        return error_reply("maxYear and, for a Custom frequency, nPerYear must be positive", out, LARGE_REPLY);

    DateList list = {0};
    cJSON *root = cJSON_CreateObject();
    cJSON *no = cJSON_AddArrayToObject(root, "no");
    cJSON *t = cJSON_AddArrayToObject(root, "t");
    cJSON *date = cJSON_AddArrayToObject(root, "date");
    cJSON *dt = cJSON_AddArrayToObject(root, "dt");
    double *times = NULL;

    if (custom) {
        /* nPerYear equal steps a year; the date is the nearest day (ACT/365). */
        int count = max_year * n_per_year + 1;
        times = malloc(sizeof(double) * count);
        for (int i = 0; i < count; i++) {
            times[i] = (double)i / n_per_year;
            push_date(&list, ref + (long)floor(times[i] * 365.0 + 0.5));
        }
    } else {
        int months = period_months(frequency);
        push_date(&list, ref);
        if (strcasecmp(frequency, "Day") == 0 || strcasecmp(frequency, "Week") == 0) {
            int step = strcasecmp(frequency, "Day") == 0 ? 1 : 7;
            for (long s = ref + step; s <= end; s += step)
                push_date(&list, s);
        } else if (months > 0 && strncasecmp(frequency, "FirstOf", 7) == 0) {
            /* The first day of each period (quarters from January, halves from January). */
            int yy, mm, dd;
            civil_from_days(ref, &yy, &mm, &dd);
            int index = yy * 12 + (mm - 1);
            index += months - index % months;
            for (;; index += months) {
                long s = days_from_civil(index / 12, index % 12 + 1, 1);
                if (s > end) break;
                push_date(&list, s);
            }
        } else if (months > 0 && strncasecmp(frequency, "EndOf", 5) == 0) {
            /* The last day of each period after the reference date. */
            int yy, mm, dd;
            civil_from_days(ref, &yy, &mm, &dd);
            int index = yy * 12 + (mm - 1);
            index += months - 1 - index % months;
            for (;; index += months) {
                int py = index / 12, pm = index % 12 + 1;
                long s = days_from_civil(py, pm, days_in_month(py, pm));
                if (s <= ref) continue;
                if (s > end) break;
                push_date(&list, s);
            }
        } else if (months > 0) {
            for (int k = 1;; k++) {
                long s = add_months(ref, k * months);
                if (s > end) break;
                push_date(&list, s);
            }
        } else {
            free(list.dates);
            cJSON_Delete(root);
            return error_reply("unknown frequency", out, LARGE_REPLY);
        }
        /* The grid always reaches the horizon. */
        if (list.dates[list.count - 1] < end)
            push_date(&list, end);
        times = malloc(sizeof(double) * list.count);
        for (int i = 0; i < list.count; i++)
            times[i] = (double)(list.dates[i] - ref) / 365.0;
    }

    for (int i = 0; i < list.count; i++) {
        char text[16];
        int yy, mm, dd;
        civil_from_days(list.dates[i], &yy, &mm, &dd);
        snprintf(text, sizeof(text), "%04d-%02d-%02d", yy, mm, dd);
        cJSON_AddItemToArray(no, cJSON_CreateNumber(i));
        cJSON_AddItemToArray(t, cJSON_CreateNumber(times[i]));
        cJSON_AddItemToArray(date, cJSON_CreateString(text));
        cJSON_AddItemToArray(dt, cJSON_CreateNumber(i == 0 ? 0.0 : times[i] - times[i - 1]));
    }
    free(times);
    free(list.dates);
    return reply(root, out, LARGE_REPLY);
}

/* -------------------------------------------------------- interpolation */

enum Kind { LINEAR, BACKWARD_FLAT, FORWARD_FLAT, CUBIC };
enum Slope { NATURAL_SPLINE, PARABOLIC, KRUGER, FRITSCH_BUTLAND };

typedef struct {
    int n;
    double *x, *y, *d;   /* y holds log values for the log methods; d the node slopes */
    enum Kind kind;
    int log_values;
    int flat_extrapolation;
} Curve;

/* Parses an interpolation enum name (any case): Linear, BackwardFlat, ForwardFlat, LogLinear,
   [Monotonic][Log]CubicNaturalSpline, Kruger[Log]Cubic, FritschButland[Log]Cubic,
   [Monotonic][Log]Parabolic. Returns 0 for an unknown name. */
static int parse_method(const char *id, enum Kind *kind, enum Slope *slope, int *log_values, int *monotonic)
{
    char name[64];
    size_t i = 0;
    for (; id[i] && i < sizeof(name) - 1; i++)
        name[i] = (char)toupper((unsigned char)id[i]);
    name[i] = '\0';
    const char *rest = name;
    *monotonic = strncmp(rest, "MONOTONIC", 9) == 0;
    if (*monotonic) rest += 9;
    *log_values = strncmp(rest, "LOG", 3) == 0;
    if (*log_values) rest += 3;
    *kind = CUBIC;
    if (strcmp(rest, "LINEAR") == 0 && !*monotonic) *kind = LINEAR;
    else if (strcmp(name, "BACKWARDFLAT") == 0) *kind = BACKWARD_FLAT;
    else if (strcmp(name, "FORWARDFLAT") == 0) *kind = FORWARD_FLAT;
    else if (strcmp(rest, "CUBICNATURALSPLINE") == 0) *slope = NATURAL_SPLINE;
    else if (strcmp(rest, "PARABOLIC") == 0) *slope = PARABOLIC;
    else if (!*monotonic && strncmp(name, "KRUGER", 6) == 0 && (strcmp(name + 6, "CUBIC") == 0 || strcmp(name + 6, "LOGCUBIC") == 0)) {
        *slope = KRUGER; *log_values = strcmp(name + 6, "LOGCUBIC") == 0;
    } else if (!*monotonic && strncmp(name, "FRITSCHBUTLAND", 14) == 0 && (strcmp(name + 14, "CUBIC") == 0 || strcmp(name + 14, "LOGCUBIC") == 0)) {
        *slope = FRITSCH_BUTLAND; *log_values = strcmp(name + 14, "LOGCUBIC") == 0;
    } else
        return 0;
    return 1;
}

/* Node slopes of the cubic Hermite pieces. */
static void cubic_slopes(Curve *c, enum Slope slope, int monotonic)
{
    int n = c->n;
    double *h = malloc(sizeof(double) * n), *s = malloc(sizeof(double) * n);
    for (int i = 0; i < n - 1; i++) {
        h[i] = c->x[i + 1] - c->x[i];
        s[i] = (c->y[i + 1] - c->y[i]) / h[i];
    }
    if (n < 3) {
        /* Two points: the straight line. */
        c->d[0] = c->d[n - 1] = s[0];
    } else if (slope == NATURAL_SPLINE) {
        /* Second derivative continuous inside, zero at both ends: a tridiagonal system. */
        double *a = malloc(sizeof(double) * n), *b = malloc(sizeof(double) * n);
        double *cc = malloc(sizeof(double) * n), *r = malloc(sizeof(double) * n);
        a[0] = 0; b[0] = 2; cc[0] = 1; r[0] = 3 * s[0];
        for (int i = 1; i < n - 1; i++) {
            a[i] = h[i]; b[i] = 2 * (h[i - 1] + h[i]); cc[i] = h[i - 1];
            r[i] = 3 * (h[i] * s[i - 1] + h[i - 1] * s[i]);
        }
        a[n - 1] = 1; b[n - 1] = 2; cc[n - 1] = 0; r[n - 1] = 3 * s[n - 2];
        for (int i = 1; i < n; i++) {
            double w = a[i] / b[i - 1];
            b[i] -= w * cc[i - 1];
            r[i] -= w * r[i - 1];
        }
        c->d[n - 1] = r[n - 1] / b[n - 1];
        for (int i = n - 2; i >= 0; i--)
            c->d[i] = (r[i] - cc[i] * c->d[i + 1]) / b[i];
        free(a); free(b); free(cc); free(r);
    } else {
        for (int i = 1; i < n - 1; i++) {
            if (slope == PARABOLIC) {
                c->d[i] = (h[i - 1] * s[i] + h[i] * s[i - 1]) / (h[i - 1] + h[i]);
            } else if (s[i - 1] * s[i] <= 0) {
                c->d[i] = 0;
            } else if (slope == KRUGER) {
                c->d[i] = 2 / (1 / s[i - 1] + 1 / s[i]);
            } else {
                double lo = fmin(s[i - 1], s[i]), hi = fmax(s[i - 1], s[i]);
                c->d[i] = 3 * lo * hi / (hi + 2 * lo);
            }
        }
        if (slope == KRUGER) {
            c->d[0] = (3 * s[0] - c->d[1]) / 2;
            c->d[n - 1] = (3 * s[n - 2] - c->d[n - 2]) / 2;
        } else {
            c->d[0] = ((2 * h[0] + h[1]) * s[0] - h[0] * s[1]) / (h[0] + h[1]);
            c->d[n - 1] = ((2 * h[n - 2] + h[n - 3]) * s[n - 2] - h[n - 2] * s[n - 3]) / (h[n - 2] + h[n - 3]);
        }
    }
    if (monotonic) {
        /* Hyman's filter: slopes limited to three times the neighbouring secants. */
        for (int i = 0; i < n; i++) {
            double left = i > 0 ? s[i - 1] : s[0], right = i < n - 1 ? s[i] : s[n - 2];
            if (left * right <= 0 || c->d[i] * right <= 0)
                c->d[i] = 0;
            else {
                double limit = 3 * fmin(fabs(left), fabs(right));
                if (fabs(c->d[i]) > limit)
                    c->d[i] = copysign(limit, c->d[i]);
            }
        }
    }
    free(h); free(s);
}

/* Builds the curve over the points; returns an error text or NULL. */
static const char *curve_build(Curve *c, const double *x, const double *y, int n, const char *method, const char *extrapolation)
{
    enum Slope slope = NATURAL_SPLINE;
    int monotonic;
    if (n < 1)
        return "no points";
    if (!parse_method(method, &c->kind, &slope, &c->log_values, &monotonic))
        return "unknown interpolation method";
    for (int i = 1; i < n; i++)
        if (!(x[i] > x[i - 1]))
            return "x values must increase";
    c->n = n;
    c->x = malloc(sizeof(double) * n);
    c->y = malloc(sizeof(double) * n);
    c->d = calloc(n, sizeof(double));
    for (int i = 0; i < n; i++) {
        if (c->log_values && !(y[i] > 0))
            return "log interpolation needs positive values";
        c->x[i] = x[i];
        c->y[i] = c->log_values ? log(y[i]) : y[i];
    }
    c->flat_extrapolation = extrapolation == NULL || strcasecmp(extrapolation, "Extend") != 0;
    if (c->kind == CUBIC && n > 1)
        cubic_slopes(c, slope, monotonic);
    return NULL;
}

static void curve_free(Curve *c)
{
    free(c->x); free(c->y); free(c->d);
}

static double curve_value(const Curve *c, double x)
{
    int n = c->n;
    double v;
    if (n == 1)
        v = c->y[0];
    else if (c->flat_extrapolation && x <= c->x[0])
        v = c->y[0];
    else if (c->flat_extrapolation && x >= c->x[n - 1])
        v = c->y[n - 1];
    else {
        int i = 0;
        while (i < n - 2 && x > c->x[i + 1])
            i++;
        double h = c->x[i + 1] - c->x[i], u = (x - c->x[i]) / h;
        switch (c->kind) {
        case BACKWARD_FLAT:
            v = x <= c->x[0] ? c->y[0] : (x > c->x[n - 1] ? c->y[n - 1] : c->y[i + 1]);
            break;
        case FORWARD_FLAT:
            v = x >= c->x[i + 1] ? c->y[i + 1] : (x < c->x[0] ? c->y[0] : c->y[i]);
            break;
        case LINEAR:
            v = c->y[i] + u * (c->y[i + 1] - c->y[i]);
            break;
        default: {
            double u2 = u * u, u3 = u2 * u;
            v = (2 * u3 - 3 * u2 + 1) * c->y[i] + (u3 - 2 * u2 + u) * h * c->d[i]
                + (-2 * u3 + 3 * u2) * c->y[i + 1] + (u3 - u2) * h * c->d[i + 1];
        }
        }
    }
    return c->log_values ? exp(v) : v;
}

static int read_numbers(const cJSON *array, double **values)
{
    int n = cJSON_GetArraySize(array);
    *values = malloc(sizeof(double) * (n > 0 ? n : 1));
    for (int i = 0; i < n; i++)
        (*values)[i] = number_of(cJSON_GetArrayItem(array, i), 0);
    return n;
}

int _curve_interpolation(const char *json, char *out)
{
    cJSON *request = cJSON_Parse(json);
    const cJSON *param = cJSON_GetObjectItemCaseSensitive(request, "parameter");
    const cJSON *method = cJSON_GetObjectItemCaseSensitive(param, "interpolateID");
    const cJSON *extrapolation = cJSON_GetObjectItemCaseSensitive(param, "extrapolateID");
    double *x, *y;
    int n = read_numbers(cJSON_GetObjectItemCaseSensitive(param, "x_values"), &x);
    int ny = read_numbers(cJSON_GetObjectItemCaseSensitive(param, "y_values"), &y);
    int grid_num = (int)number_of(cJSON_GetObjectItemCaseSensitive(param, "x_grid_num"), 0);
    if (grid_num <= 0)
        grid_num = (int)number_of(cJSON_GetObjectItemCaseSensitive(param, "x_grid"), 100);
    Curve curve = {0};
    const char *error = ny != n ? "x_values and y_values differ in length"
        : !cJSON_IsString(method) ? "parameter.interpolateID is missing"
        : curve_build(&curve, x, y, n, method->valuestring, cJSON_IsString(extrapolation) ? extrapolation->valuestring : NULL);
    double max_x = error ? 0 : number_of(cJSON_GetObjectItemCaseSensitive(param, "extrapolate_max_x"), x[n - 1]);
    cJSON_Delete(request);
    free(x); free(y);
    if (error) {
        curve_free(&curve);
        return error_reply(error, out, SMALL_REPLY);
    }
    if (max_x <= 0)
        max_x = curve.x[n - 1];

    /* grid_num equal steps from 0 to the horizon. */
    cJSON *root = cJSON_CreateObject();
    cJSON *xs = cJSON_AddArrayToObject(root, "x_values");
    cJSON *ys = cJSON_AddArrayToObject(root, "y_values");
    for (int k = 0; k <= grid_num; k++) {
        double xk = max_x * k / grid_num;
        cJSON_AddItemToArray(xs, cJSON_CreateNumber(xk));
        cJSON_AddItemToArray(ys, cJSON_CreateNumber(curve_value(&curve, xk)));
    }
    curve_free(&curve);
    return reply(root, out, SMALL_REPLY);
}

/* ------------------------------------------------------------- analytic */

/* A tenor such as 1D, 2W, 6M, 10Y (or a plain number of years) in years. */
static double tenor_years(const char *tenor)
{
    char *end;
    double value = strtod(tenor, &end);
    switch (toupper((unsigned char)*end)) {
    case 'D': return value / 365.0;
    case 'W': return value * 7.0 / 365.0;
    case 'M': return value / 12.0;
    default: return value;
    }
}

/* A curve of the form {"interpolation","extrapolation","values":[{"tenor","value"}]}, sorted. */
static const char *curve_from_json(Curve *c, const cJSON *json)
{
    const cJSON *values = cJSON_GetObjectItemCaseSensitive(json, "values");
    const cJSON *method = cJSON_GetObjectItemCaseSensitive(json, "interpolation");
    const cJSON *extrapolation = cJSON_GetObjectItemCaseSensitive(json, "extrapolation");
    int n = cJSON_GetArraySize(values);
    if (n < 1)
        return "a curve has no values";
    double *x = malloc(sizeof(double) * n), *y = malloc(sizeof(double) * n);
    for (int i = 0; i < n; i++) {
        const cJSON *point = cJSON_GetArrayItem(values, i);
        const cJSON *tenor = cJSON_GetObjectItemCaseSensitive(point, "tenor");
        x[i] = cJSON_IsString(tenor) ? tenor_years(tenor->valuestring) : number_of(tenor, 0);
        y[i] = number_of(cJSON_GetObjectItemCaseSensitive(point, "value"), 0);
        for (int j = i; j > 0 && x[j] < x[j - 1]; j--) {
            double tx = x[j], ty = y[j];
            x[j] = x[j - 1]; y[j] = y[j - 1]; x[j - 1] = tx; y[j - 1] = ty;
        }
    }
    const char *error = curve_build(c, x, y, n, cJSON_IsString(method) ? method->valuestring : "Linear",
                                    cJSON_IsString(extrapolation) ? extrapolation->valuestring : NULL);
    free(x); free(y);
    return error;
}

/* Instantaneous forward f(0,t) = d/dt (z(t) t) of the continuously compounded zero curve z. */
static double forward_rate(const Curve *zero, double t)
{
    double e = 1e-5, lo = t > e ? t - e : 0, hi = t + e;
    return (curve_value(zero, hi) * hi - curve_value(zero, lo) * lo) / (hi - lo);
}

/*
 * Hull-White one factor, dr = (theta(t) - a(t) r) dt + sigma(t) dW, fitted to the zero curve:
 * E[r(t)] = f(0,t) + integral_0^t sigma(s)^2 exp(-A(s,t)) B(s,t) ds, with A(s,t) = int_s^t a and
 * B(s,t) = int_s^t exp(-A(s,u)) du. With K(t) = int_0^t a and C(t) = int_0^t exp(-K):
 * the integral is exp(-K(t)) (C(t) I1(t) - I2(t)), I1 = int sigma^2 e^{2K}, I2 = int sigma^2 e^{2K} C,
 * all taken by the trapezoid rule on a fine grid.
 */
static const char *hw1f_expectation(const cJSON *data, double max_year, int grid_num, double *xs, double *ys)
{
    Curve zero = {0}, alpha = {0}, sigma = {0};
    const char *error = curve_from_json(&zero, cJSON_GetObjectItemCaseSensitive(data, "fitting_curve"));
    if (!error) error = curve_from_json(&alpha, cJSON_GetObjectItemCaseSensitive(data, "alpha_curve"));
    if (!error) error = curve_from_json(&sigma, cJSON_GetObjectItemCaseSensitive(data, "sigma_curve"));
    if (!error) {
        const int sub = 50;
        int steps = grid_num * sub;
        double h = max_year / steps, k = 0, c = 0, i1 = 0, i2 = 0;
        double a_prev = curve_value(&alpha, 0), s_prev = curve_value(&sigma, 0);
        double g1_prev = s_prev * s_prev, g2_prev = 0, e_prev = 1;
        for (int j = 1; j <= steps; j++) {
            double t = j * h;
            double a = curve_value(&alpha, t), s = curve_value(&sigma, t);
            k += 0.5 * h * (a_prev + a);
            double e = exp(-k);
            c += 0.5 * h * (e_prev + e);
            double g1 = s * s * exp(2 * k), g2 = g1 * c;
            i1 += 0.5 * h * (g1_prev + g1);
            i2 += 0.5 * h * (g2_prev + g2);
            a_prev = a; e_prev = e; g1_prev = g1; g2_prev = g2;
            if (j % sub == 0) {
                int index = j / sub - 1;
                xs[index] = t;
                ys[index] = forward_rate(&zero, t) + e * (c * i1 - i2);
            }
        }
    }
    curve_free(&zero); curve_free(&alpha); curve_free(&sigma);
    return error;
}

int _model_analytic(const char *json, char *out)
{
    cJSON *request = cJSON_Parse(json);
    const cJSON *name = cJSON_GetObjectItemCaseSensitive(request, "name");
    double max_year = number_of(cJSON_GetObjectItemCaseSensitive(request, "max_year"), 0);
    int grid_num = (int)number_of(cJSON_GetObjectItemCaseSensitive(request, "grid_num"), 0);
    const char *error = NULL;
    double *xs = NULL, *ys = NULL;
    if (!cJSON_IsString(name) || strcmp(name->valuestring, "hw1f_analytic") != 0)
        error = "unknown analytic name";
    else if (max_year <= 0 || grid_num <= 0)
        error = "max_year and grid_num must be positive";
    else {
        xs = malloc(sizeof(double) * grid_num);
        ys = malloc(sizeof(double) * grid_num);
        error = hw1f_expectation(cJSON_GetObjectItemCaseSensitive(request, "data"), max_year, grid_num, xs, ys);
    }
    cJSON_Delete(request);
    if (error) {
        free(xs); free(ys);
        return error_reply(error, out, SMALL_REPLY);
    }
    /* grid_num points, max_year / grid_num apart, the last at max_year. */
    cJSON *root = cJSON_CreateObject();
    cJSON_AddItemToObject(root, "x_values", cJSON_CreateDoubleArray(xs, grid_num));
    cJSON_AddItemToObject(root, "y_values", cJSON_CreateDoubleArray(ys, grid_num));
    free(xs); free(ys);
    return reply(root, out, SMALL_REPLY);
}
