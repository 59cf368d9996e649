#!/usr/bin/env python3
"""Stand-in for the mail server: a small SMTP server for this machine that offers STARTTLS and AUTH
(any credentials pass) and writes each message it accepts to a folder, one .eml file a message.

usage: smtp_server.py PORT FOLDER CERT KEY
"""
import os, socketserver, ssl, sys, time, uuid

PORT, FOLDER, CERT, KEY = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
CONTEXT = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
CONTEXT.minimum_version = ssl.TLSVersion.TLSv1  # Mono's SmtpClient speaks TLS 1.0
CONTEXT.set_ciphers("DEFAULT:@SECLEVEL=0")
CONTEXT.load_cert_chain(CERT, KEY)


class Session(socketserver.StreamRequestHandler):
    def reply(self, line):
        self.wfile.write((line + "\r\n").encode())
        self.wfile.flush()

    def handle(self):
        self.reply("220 localhost SMTP stand-in")
        sender, recipients = None, []
        while True:
            line = self.rfile.readline()
            if not line:
                return
            command = line.decode(errors="replace").strip()
            verb = command.split(" ")[0].upper()
            if verb in ("EHLO", "HELO"):
                self.wfile.write(b"250-localhost\r\n250-AUTH PLAIN LOGIN\r\n")
                self.reply("250 STARTTLS" if not isinstance(self.connection, ssl.SSLSocket) else "250 OK")
            elif verb == "STARTTLS":
                self.reply("220 Ready to start TLS")
                self.connection = CONTEXT.wrap_socket(self.connection, server_side=True)
                self.rfile = self.connection.makefile("rb")
                self.wfile = self.connection.makefile("wb")
            elif verb == "AUTH":
                parts = command.split(" ")
                if parts[1].upper() == "LOGIN":
                    prompts = ["334 UGFzc3dvcmQ6"] if len(parts) > 2 else ["334 VXNlcm5hbWU6", "334 UGFzc3dvcmQ6"]
                else:
                    prompts = ["334 "] if len(parts) == 2 else []
                for prompt in prompts:
                    self.reply(prompt)
                    self.rfile.readline()
                self.reply("235 Authentication successful")
            elif verb == "MAIL":
                sender, recipients = command[10:].strip(), []
                self.reply("250 OK")
            elif verb == "RCPT":
                recipients.append(command[8:].strip())
                self.reply("250 OK")
            elif verb == "DATA":
                self.reply("354 End data with <CR><LF>.<CR><LF>")
                lines = []
                while True:
                    data = self.rfile.readline()
                    if data in (b".\r\n", b".\n", b""):
                        break
                    lines.append(data[1:] if data.startswith(b"..") else data)
                name = os.path.join(FOLDER, "%d-%s.eml" % (time.time() * 1000, uuid.uuid4().hex[:8]))
                with open(name, "wb") as f:
                    f.write(("X-Envelope-From: %s\r\nX-Envelope-To: %s\r\n" % (sender, ", ".join(recipients))).encode())
                    f.writelines(lines)
                self.reply("250 OK: queued")
            elif verb == "QUIT":
                self.reply("221 Bye")
                return
            else:
                self.reply("250 OK")


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


if __name__ == "__main__":
    os.makedirs(FOLDER, exist_ok=True)
    Server(("127.0.0.1", PORT), Session).serve_forever()
