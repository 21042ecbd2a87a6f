#!/usr/bin/env python3
"""Stand-in for the product-tracking web service that src/Services.cs calls, which can't be reached
here. It serves the token endpoint and the api/main/* calls on 127.0.0.1 from the data in
service-data.json, kept in memory: notifications move karekods between stocks until it stops.

    python3 stubs/service.py [--port N]      (port 5080 by default)
"""
import argparse
import datetime
import json
import os
import secrets
import time
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qsl, urlsplit

TOKEN_SECONDS = 3600
DATE_FORMATS = ("%m/%d/%Y %H:%M:%S", "%m/%d/%Y %I:%M:%S %p", "%d.%m.%Y %H:%M:%S", "%Y-%m-%d")

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "service-data.json"), encoding="utf-8") as f:
    DATA = json.load(f)
TOKENS = {}   # token -> (user, expiry time)
HEADERS = []  # stored notifications, HeaderId = index + 1


def answer(data):
    return {"Result": True, "Message": "", "Data": data}


def refuse(message, data=None):
    return {"Result": False, "Message": message, "Data": data}


def gtin_of(karekod):
    return karekod[2:16]


def company(field, value):
    return next((c for c in DATA["companies"] if c[field] == value), None)


def key_problem(args):
    """Why the call's Key is not valid for its Gln, or None when it is."""
    owner = company("Key", args.get("key"))
    if owner is None or owner["Gln"] != args.get("gln"):
        return "Key is not the key of GLN %s" % args.get("gln")
    if owner["KeyStatus"] != "Active":
        return "Key of GLN %s is passive" % args.get("gln")
    return None


def parse_date(text):
    for form in DATE_FORMATS:
        try:
            return datetime.datetime.strptime(text.strip(), form).date()
        except ValueError:
            pass
    raise ValueError("Unreadable date: " + text)


def user_info(user, args):
    return answer({"UserName": user, "Comment": DATA["users"].get(user, "")})


def registered_person(user, args):
    found = [p for p in DATA["persons"] if p["IdTaxNo"] == args.get("idtaxno")]
    return answer(found) if found else refuse("No person with IdTaxNo %s" % args.get("idtaxno"))


def registered_company(user, args):
    found = [{"IdTaxNo": c["IdTaxNo"], "Gln": c["Gln"], "Name": c["Name"]}
             for c in DATA["companies"] if c["IdTaxNo"] == args.get("idtaxno")]
    return answer(found) if found else refuse("No company with IdTaxNo %s" % args.get("idtaxno"))


def company_name(user, args):
    found = company("Gln", args.get("glnno"))
    return answer(found["Name"]) if found else refuse("Unknown GLN %s" % args.get("glnno"))


def product_name(user, args):
    name = DATA["products"].get(args.get("gtin"))
    return answer(name) if name else refuse("Unknown GTIN %s" % args.get("gtin"))


def key_status(user, args):
    found = company("Key", args.get("key"))
    return answer({"Gln": found["Gln"], "Status": found["KeyStatus"]}) if found else refuse("Unknown Key")


def stock_list(user, args):
    stock = DATA["stock"].get(args["gln"], [])
    return answer([k for k in stock if gtin_of(k) == args.get("gtin")])


def stock_status(user, args):
    try:
        rows = json.loads(args.get("karekodlist", ""))
    except ValueError:
        rows = None
    if not isinstance(rows, list):
        return refuse("KarekodList is not a JSON list")
    stock = DATA["stock"].get(args["gln"], [])
    return answer([{"KAREKOD": r.get("qrCode"), "STATUS": int(r.get("qrCode") in stock)} for r in rows])


def set_transaction(user, args):
    try:
        header = json.loads(args.get("documentheader") or "")
        codes = [row["qrCode"] for row in json.loads(args.get("documentdetail") or "")]
        date = datetime.datetime.strptime(header["documentDate"], "%Y-%m-%d").date()
    except (ValueError, TypeError, KeyError):
        return refuse("DocumentHeader or DocumentDetail is not what a notification needs")
    gln, kind, receiver = args["gln"], header.get("notificationType"), header.get("receiverGln", "")
    stocks, errors = DATA["stock"], []
    if kind == "PRODUCTION":
        taken = {k for ks in stocks.values() for k in ks}
        for code in codes:
            if gtin_of(code) not in DATA["products"]:
                errors.append({"Code": "101", "Message": "Unknown product in karekod %s" % code})
            elif code in taken:
                errors.append({"Code": "102", "Message": "Karekod %s is already in a stock" % code})
            taken.add(code)
    elif kind == "SALE":
        if company("Gln", receiver) is None:
            return refuse("Unknown receiver GLN %s" % receiver)
        left = list(stocks.get(gln, []))
        for code in codes:
            if code in left:
                left.remove(code)
            else:
                errors.append({"Code": "103", "Message": "Karekod %s is not in the stock of %s" % (code, gln)})
    else:
        return refuse("Unknown notification type %s" % kind)
    if errors:
        return refuse("The notification has wrong rows; nothing was changed", errors)
    if kind == "PRODUCTION":
        stocks.setdefault(gln, []).extend(codes)
    else:
        stocks[gln] = left
        stocks.setdefault(receiver, []).extend(codes)
    HEADERS.append({"HeaderId": len(HEADERS) + 1, "DocumentNumber": header.get("documentNumber", ""),
                    "DocumentDate": date.isoformat(), "NotificationType": kind, "SenderGln": gln,
                    "ReceiverGln": receiver, "codes": codes})
    return answer(len(HEADERS))


def transactions(side):
    def listing(user, args):
        try:
            start, end = parse_date(args.get("startdate", "")), parse_date(args.get("enddate", ""))
        except ValueError as e:
            return refuse(str(e))
        found = [{k: v for k, v in h.items() if k != "codes"} for h in HEADERS
                 if h[side] == args["gln"]
                 and args.get("documentnumber", "") in ("", h["DocumentNumber"])
                 and args.get("notificationtype", "") in ("", h["NotificationType"])
                 and start <= datetime.date.fromisoformat(h["DocumentDate"]) <= end]
        return answer(found)
    return listing


def transaction_detail(user, args):
    header = next((h for h in HEADERS if str(h["HeaderId"]) == args.get("headerid")), None)
    if header is None or args["gln"] not in (header["SenderGln"], header["ReceiverGln"]):
        return refuse("No notification %s for GLN %s" % (args.get("headerid"), args["gln"]))
    return answer([{"qrCode": code} for code in header["codes"]])


# endpoint -> (needs a Key valid for the Gln, handler)
CALLS = {
    "userinf": (False, user_info),
    "getcountrylist": (False, lambda user, args: answer(DATA["countries"])),
    "getregisteredperson": (False, registered_person),
    "getregisteredcompany": (False, registered_company),
    "getcompanynamefromgln": (False, company_name),
    "getproductname": (False, product_name),
    "getkeystatus": (False, key_status),
    "getkarekodstocklist": (True, stock_list),
    "getkarekodliststockstatus": (True, stock_status),
    "settransactionanddetail": (True, set_transaction),
    "gettransactionlist": (True, transactions("SenderGln")),
    "getreceivedtransactionlist": (True, transactions("ReceiverGln")),
    "gettransactiondetaillist": (True, transaction_detail),
}


def new_token(form):
    if form.get("grant_type") != "password" or not form.get("username") or not form.get("password"):
        return 400, {"error": "invalid_grant"}
    token = secrets.token_urlsafe(32)
    TOKENS[token] = (form["username"], time.time() + TOKEN_SECONDS)
    return 200, {"access_token": token, "token_type": "bearer", "expires_in": TOKEN_SECONDS}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        name = url.path.rstrip("/").rsplit("/", 1)[-1].lower()
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8")
        args = {k.lower(): v for k, v in parse_qsl(url.query, keep_blank_values=True)}
        if name == "token":
            args.update((k.lower(), v) for k, v in parse_qsl(body, keep_blank_values=True))
            return self.send(*new_token(args))
        auth = self.headers.get("Authorization", "")
        user, expiry = TOKENS.get(auth[len("Bearer "):], (None, 0)) if auth.startswith("Bearer ") else (None, 0)
        if user is None or expiry < time.time():
            return self.send(401, {"Message": "Authorization has been denied for this request."})
        if name not in CALLS:
            return self.send(404, {"Message": "No call named " + name})
        if body.strip():
            try:
                args.update((k.lower(), v) for k, v in json.loads(body).items())
            except (ValueError, AttributeError):
                return self.send(400, {"Message": "The body is not a JSON object"})
        needs_key, handler = CALLS[name]
        problem = key_problem(args) if needs_key else None
        self.send(200, refuse(problem) if problem else handler(user, args))

    do_POST = do_PUT = do_GET

    def send(self, status, content):
        data = json.dumps(content, ensure_ascii=False).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=5080)
    port = parser.parse_args().port
    print("service stand-in on http://127.0.0.1:%d/Service/" % port, flush=True)
    HTTPServer(("127.0.0.1", port), Handler).serve_forever()
