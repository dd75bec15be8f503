/* Stand-in for the YiJie channel SDK's native helper (gangaOnlineUnityHelper), which YJSdk calls by DllImport: a
   sign-in and billing service of the device, absent here. Only the calls YJSdk makes. Each answers as a Unity plug-in
   does, through UnitySendMessage to the named object and method (the engine stand-in hands it over at load), and shows
   what the SDK's own screens would show as one line "sdk: ..." on the text screen. The sign-in signs in one channel
   user, a payment answers unpaid, the exit prompt answers as a user who confirms. Built by gcc (Game.csproj). */
#include <stdio.h>
#include <string.h>

typedef void (*SendMessage)(const char *gameObject, const char *method, const char *message);

static SendMessage UnitySendMessage;
static char loginObject[128], loginListener[128];

static void show(const char *line)
{
	printf("sdk: %s\n", line);
	fflush(stdout);
}

void UnitySetSendMessage(SendMessage send)
{
	UnitySendMessage = send;
}

void setLoginListener(void *context, const char *gameObject, const char *listener)
{
	snprintf(loginObject, sizeof loginObject, "%s", gameObject);
	snprintf(loginListener, sizeof loginListener, "%s", listener);
}

void login(void *context, const char *customParams)
{
	char reply[512];
	show("signed in as yjuser");
	snprintf(reply, sizeof reply, "{\"result\":\"1\",\"customParams\":\"%s\",\"userinfo\":{\"id\":\"10001\",\"channelid\":\"yj\","
		"\"channeluserid\":\"yj10001\",\"username\":\"yjuser\",\"token\":\"yj10001-token\",\"productcode\":\"sgyy\"}}", customParams);
	UnitySendMessage(loginObject, loginListener, reply);
}

void logout(void *context, const char *customParams)
{
	show("signed out");
}

void setRoleData(void *context, const char *roleId, const char *roleName, const char *roleLevel, const char *zoneId, const char *zoneName)
{
	char line[512];
	snprintf(line, sizeof line, "role %s %s level %s, zone %s %s", roleId, roleName, roleLevel, zoneId, zoneName);
	show(line);
}

void pay(void *context, const char *gameObject, int unitPrice, const char *unitName, int count, const char *callBackInfo,
	const char *callBackUrl, const char *payResultListener)
{
	char line[512];
	snprintf(line, sizeof line, "pay %s x%d, %d fen (%s): unpaid", unitName, count, unitPrice * count, callBackInfo);
	show(line);
	UnitySendMessage(gameObject, payResultListener, "{\"result\":\"1\",\"data\":\"unpaid\"}");
}

/* The name clashes with the C library's exit, which this file neither includes nor calls (gcc -fno-builtin). */
void exit(void *context, const char *gameObject, const char *listener)
{
	show("exit? yes");
	UnitySendMessage(gameObject, listener, "{\"result\":\"1\",\"data\":\"true\"}");
}
