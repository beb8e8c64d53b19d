/*
 * Stand-in for the native iOS plugin that the iPhone player links in (Facebook and the App Store),
 * built into lib__Internal.so. The store answers unpaid: no purchase succeeds and nothing is restored.
 * Returned strings stay owned by this file.
 */
#include <stdio.h>

static int m_session, m_liked, m_inited, m_purchaseState, m_restoreState;
static char m_posted[1024];

void iOS_FacebookLogin (void) { m_session = 1; }

int iOS_FacebookIsSessionValid (void) { return m_session; }

void iOS_FacebookLogout (void) { m_session = 0; }

const char *iOS_FacebookGetName (void) { return m_session ? "stand-in user" : ""; }

void iOS_FacebookPostMessage (const char *_message) {
	snprintf(m_posted, sizeof m_posted, "%s", _message);
	printf("Facebook posted: %s\n", _message);
	fflush(stdout);
}

/* Kept only so that a test can read what was posted. */
const char *stub_PostedMessage (void) { return m_posted; }

void iOS_FacebookLike (void) { m_liked = 1; }

int iOS_isFacebookLiked (void) { return m_liked; }

void iOS_Init (const char *_itemIDs) { m_inited = 1; }

int iOS_IsInit (void) { return m_inited; }

void iOS_Deinit (void) { m_inited = 0; }

int iOS_CanPurchase (void) { return 1; }

void iOS_PurchaseItem (const char *_itemID) { m_purchaseState = -1; }

int iOS_GetPurchaseState (void) { return m_purchaseState; }

int iOS_RestoreItems (void) { m_restoreState = 1; return 0; }

int iOS_GetRestoreState (void) { return m_restoreState; }

const char *iOS_GetRestoredIDs (void) { return ""; }
