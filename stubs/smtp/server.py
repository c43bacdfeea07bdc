# Stand-in for the mail server that EmailHandler sends through (none can be had here): a small
# SMTP server on 127.0.0.1 on Debian's python3-aiosmtpd. It offers STARTTLS with a certificate made
# at start, accepts only the configured login, and keeps each message it receives in the mail
# folder as <ms>-<n>.eml (as received) and <ms>-<n>.json (envelope, headers, body and attachments).
import argparse, base64, email, email.policy, json, os, ssl, subprocess, threading, time

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult


class Keeper:
    def __init__(self, folder):
        self.folder = folder
        self.lock = threading.Lock()

    async def handle_DATA(self, server, session, envelope):
        message = email.message_from_bytes(envelope.original_content, policy=email.policy.default)
        body = message.get_body(preferencelist=("plain", "html"))
        summary = {
            "mail_from": envelope.mail_from,
            "rcpt_tos": envelope.rcpt_tos,
            "from": str(message["From"] or ""),
            "to": str(message["To"] or ""),
            "cc": str(message["Cc"] or ""),
            "subject": str(message["Subject"] or ""),
            "body": body.get_content() if body is not None else "",
            "attachments": [
                {"filename": part.get_filename(), "content": base64.b64encode(part.get_payload(decode=True)).decode()}
                for part in message.iter_attachments()
            ],
        }
        with self.lock:
            number = len([n for n in os.listdir(self.folder) if n.endswith(".eml")]) + 1
            name = os.path.join(self.folder, "%d-%d" % (int(time.time() * 1000), number))
            with open(name + ".eml", "wb") as raw:
                raw.write(envelope.original_content)
            with open(name + ".json.part", "w") as parsed:
                json.dump(summary, parsed)
            os.rename(name + ".json.part", name + ".json")
        return "250 Message accepted for delivery"


def make_certificate(folder):
    # Made once per folder; a subject of its own keeps it apart from earlier ones in Mono's store.
    key, cert = os.path.join(folder, "key.pem"), os.path.join(folder, "cert.pem")
    if os.path.exists(key) and os.path.exists(cert):
        return key, cert
    subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "30",
                    "-subj", "/O=HoleInOne SMTP stand-in %d/CN=localhost" % time.time(), "-addext", "subjectAltName=DNS:localhost,IP:127.0.0.1",
                    "-keyout", key, "-out", cert], check=True, capture_output=True)
    return key, cert


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=2525)
    parser.add_argument("--user", required=True)
    parser.add_argument("--password", required=True)
    parser.add_argument("--folder", required=True)
    args = parser.parse_args()
    os.makedirs(args.folder, exist_ok=True)
    key, cert = make_certificate(args.folder)
    # Mono trusts the server only through its own certificate store.
    subprocess.run(["cert-sync", "--quiet", "--user", cert], check=True, capture_output=True)
    context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
    context.set_ciphers("DEFAULT@SECLEVEL=0")
    context.load_cert_chain(cert, key)

    def authenticate(server, session, envelope, mechanism, auth_data):
        ok = auth_data.login.decode() == args.user and auth_data.password.decode() == args.password
        return AuthResult(success=ok)

    controller = Controller(Keeper(args.folder), hostname="127.0.0.1", port=args.port,
                            server_hostname="localhost", tls_context=context, require_starttls=True,
                            authenticator=authenticate, auth_required=True, auth_require_tls=True)
    controller.start()
    print("SMTP stand-in listening on 127.0.0.1:%d, keeping mail in %s" % (args.port, args.folder), flush=True)
    threading.Event().wait()


if __name__ == "__main__":
    main()
