/*
 * Stand-in for the vendor's sec.dll, not the real library: libsec.so exports the sec_* functions
 * that the sample calls and forwards each to the managed stand-in SecStandIn.Service
 * (SecStandIn.dll, found beside this file) in the same Mono process. Mono's VARIANT conversion
 * has no SAFEARRAY, so the VARIANTs are read and written on the managed side.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <string.h>
#include <mono/jit/jit.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/class.h>

static void *thunk(const char *name, int args)
{
	static MonoClass *service;
	if (!service) {
		Dl_info info;
		char path[4096] = "";
		if (dladdr((void *)thunk, &info) && info.dli_fname)
			strncpy(path, info.dli_fname, sizeof path - 32);
		char *slash = strrchr(path, '/');
		strcpy(slash ? slash + 1 : path, "SecStandIn.dll");
		MonoAssembly *assembly = mono_domain_assembly_open(mono_domain_get(), path);
		service = mono_class_from_name(mono_assembly_get_image(assembly), "SecStandIn", "Service");
	}
	return mono_method_get_unmanaged_thunk(mono_class_get_method_from_name(service, name, args));
}

/* Calls the managed method with n arguments; a managed exception counts as a failed call. */
#define FORWARD(name, n, params, ...) \
	static int32_t (*f) params; \
	MonoException *ex = NULL; \
	if (!f) f = thunk(name, n); \
	int32_t result = f(__VA_ARGS__); \
	return ex ? 0 : result;

int32_t sec_GetLastError(void) { FORWARD("GetLastError", 0, (MonoException **), &ex) }
int32_t sec_ConnectService(void *host) { FORWARD("ConnectService", 1, (void *, MonoException **), host, &ex) }
int32_t sec_DisconnectService(void) { FORWARD("DisconnectService", 0, (MonoException **), &ex) }
int32_t sec_GetConnectionsList(void *ids) { FORWARD("GetConnectionsList", 1, (void *, MonoException **), ids, &ex) }
int32_t sec_CreateConnection(int32_t type, int32_t *id) { FORWARD("CreateConnection", 2, (int32_t, void *, MonoException **), type, id, &ex) }
int32_t sec_SetParam(int32_t id, void *tag, void *val) { FORWARD("SetParam", 3, (int32_t, void *, void *, MonoException **), id, tag, val, &ex) }
int32_t sec_GetParam(int32_t id, void *tag, void *val) { FORWARD("GetParam", 3, (int32_t, void *, void *, MonoException **), id, tag, val, &ex) }
int32_t sec_AddConnectionService(int64_t id) { FORWARD("AddConnectionService", 1, (int64_t, MonoException **), id, &ex) }
int32_t sec_ApplyConnection(int64_t id) { FORWARD("ApplyConnection", 1, (int64_t, MonoException **), id, &ex) }
int32_t sec_DeleteConnection(int64_t id) { FORWARD("DeleteConnection", 1, (int64_t, MonoException **), id, &ex) }
int32_t sec_DeleteAllConnections(void) { FORWARD("DeleteAllConnections", 0, (MonoException **), &ex) }
