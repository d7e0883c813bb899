/*
 * Stand-in for the native licensegeneratordll.dll (the maker's registration and login encryption
 * library, not in the repository). _function_call is the one entry point 006's License uses; this
 * stand-in serves none of its functions and always refuses, so no registration or login data is
 * ever produced by it.
 */
#include <stdio.h>

/* Capacity of the caller's StringBuilder (006 License). */
#define REPLY_CAPACITY 100000

int _function_call(const char *json, char *out)
{
    (void)json;
    snprintf(out, REPLY_CAPACITY, "{\"status\":\"refused\",\"message\":\"registration and login encryption are not available\"}");
    return -1;
}
